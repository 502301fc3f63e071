using System.ComponentModel.Composition;

namespace draterex.mso.pp.services
{
    /// <summary>
    /// Access to LevelApplyOnIndent feature which applies level styles when pressing TAB and Shift_Tab keys
    /// within the text frame of picture caption shapes that have been designed in a Master slide and have the LevelStyle ph.
    /// </summary>
    [InheritedExport(typeof(ILevelApplyOnIndent))]
    public interface ILevelApplyOnIndent
    {
        /// <summary>
        /// Specifies if indentLevels() will be called upon tab and shift_tab keystrokes
        /// A put command would mean that undo/redo will not work. And a keyboard shortcut
        /// is script code only and is therefore not supported.
        /// </summary>
        bool IsOn { get; }
    }
}
