using System.ComponentModel.Composition;

namespace draterex.mso.services
{
    /// <summary>
    /// Команда, которая может быть выбрана сочетанием клавиш CTRL-SHIFT-F-, например.
    /// F - это CommandId
    /// </summary>
    [InheritedExport]
    public interface ICommandWithShortut
    {
        /// <summary>
        /// Letter pressed after the modifier keys; for CTRL-SHIFT-F it is F.
        /// </summary>
        string CommandId { get; set; }

        /// <summary>
        /// Called when the shortcut matching CommandId is entered.
        /// </summary>
        void OnShortcutEntered();
    }
}
