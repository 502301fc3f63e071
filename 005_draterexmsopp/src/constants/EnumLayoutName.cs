using System.ComponentModel;

namespace draterex.mso.pp.constants
{
    /// <summary>
    /// Slide Layout Type for the changelayout command
    /// </summary>
    public enum EnumLayoutName
    {
        /// <summary>
        /// Description text is what users see; the enum member name is what code compares.
        /// </summary>
        [Description("Title Slide")]
        TitleSlide,

        [Description("Title Only")]
        TitleOnly,
    }
}
