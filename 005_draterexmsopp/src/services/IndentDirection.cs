namespace draterex.mso.pp.services
{
    /// <summary>
    /// Enumerates the direction of a level shift
    /// </summary>
    public enum IndentDirection
    {
        /// <summary>
        /// Shift one level down
        /// </summary>
        OutlineDemote,

        /// <summary>
        /// Shift one level up
        /// </summary>
        OutlinePromote,

    }
}
