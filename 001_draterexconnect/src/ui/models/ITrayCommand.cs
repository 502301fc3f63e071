/*
 * Contract for tray menu commands. Every implementer is exported to MEF, and AppMenu orders the
 * commands by SortIndex and may put a separator before each one.
 */
using draterex.core.account.contracts;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace draterex.connect.ui.models
{
    [InheritedExport]
    internal interface ITrayCommand
    {
        int SortIndex { get; }
        ToolStripMenuItem MenuItem { get; }
        UserRoleEnum[] Scope { get; }
    }

    internal interface ITrayCommandSeparated : ITrayCommand
    {
        ToolStripSeparator Separator { get; }
    }
}
