namespace draterex.mso.pp.services
{
    /// <summary>
    /// Describes a vertical relationship between shapes
    /// </summary>
    public interface IPositioner
    {
        /// <summary>
        /// Implementations decide which shapes are placed below which.
        /// </summary>
        void AppendUnder();
        void PositionUnder();
    }
}
