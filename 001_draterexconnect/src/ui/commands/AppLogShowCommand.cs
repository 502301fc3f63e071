/*
 * Adds a "Show log" item that opens the log file with its shell-associated program. At first it is
 * shown only if the logger has a file path. After a user loads, it shows for Vendor users, or for
 * everyone in dev builds.
 */
using draterex.connect.ui.models;
using draterex.core.account.events;
using System;
using System.Windows.Forms;
using draterex.core.account.contracts;
using draterex.utils.procs;
using draterex.infra.services.logging;
using draterex.utils.text;
using System.Linq;
using draterex.infra.constants;

namespace draterex.connect.ui.commands
{
    internal class AppLogShowCommand : ITrayCommand, IOnUserLoaded
    {
        public int SortIndex { get => 910; }
        public UserRoleEnum[] Scope => new UserRoleEnum[] { UserRoleEnum.Vendor };
        public ToolStripMenuItem MenuItem { get; private set; }

        public AppLogShowCommand()
        {
            const string MENU_TITLE = "Show log";

            // Before any user loads, visibility depends only on whether a log path exists.
            MenuItem = new ToolStripMenuItem(MENU_TITLE)
            {
                Visible = Log.LoggerFullFilePath.HasValue(),
            };

            MenuItem.Click += HandleAction;
        }

        #region Click Action on Command
        public void HandleAction(object sender, EventArgs e)
        {
            UtilsProcs.StartShellExecute(Log.LoggerFullFilePath);
        }

        public void OnUserLoaded(UserInfo user)
        {
            // This replaces the earlier check, so visibility from here on no longer depends on the
            // log path.
            MenuItem.Visible = ConstEnv.IsDevApp || ((user != null) && Scope.Contains(user.Role));
        }

        #endregion

    }
}
