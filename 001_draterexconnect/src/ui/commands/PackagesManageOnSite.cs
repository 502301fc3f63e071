/*
 * Adds a "Manage packages on site" item with its own separator. Clicking it opens the service
 * site's add-ins page through the shell. It is shown only when a signed-in user is not a
 * ProTestUser.
 */
using draterex.connect.ui.models;
using draterex.infra.constants;
using draterex.core.account.events;
using draterex.core.account.contracts;
using draterex.utils.procs;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace draterex.connect.ui.commands
{
    internal class PackagesManageOnSite : ITrayCommandSeparated, IOnUserLoaded
    {
        public int SortIndex { get => 210; }
        public UserRoleEnum[] Scope => new UserRoleEnum[]{ UserRoleEnum.Vendor, UserRoleEnum.ProUser };
        public ToolStripMenuItem MenuItem { get; private set; }
        public ToolStripSeparator Separator { get; private set; }

        /// <summary>
        /// The item and separator start hidden and become visible only after OnUserLoaded runs with
        /// a qualifying user.
        /// </summary>
        public PackagesManageOnSite()
        {
            MenuItem = new ToolStripMenuItem("Manage packages on site")
            {
                Visible = false,
            };

            MenuItem.Click += HandleAction;
            Separator = new ToolStripSeparator() {Visible = false};
        }

        private void HandleAction(object sender, EventArgs e)
        {
            UtilsProcs.StartShellExecute(ConstUrls.LANDERA_SITE + "?returnTo=user/own/addins");
        }

        public void OnUserLoaded(UserInfo user)
        {
            // The item and separator always share one visibility, so no stray separator shows.
            // This check excludes ProTestUser, matching the Vendor and ProUser Scope.
            bool visible = user != null && user.Role != UserRoleEnum.ProTestUser;
            MenuItem.Visible = visible;
            Separator.Visible = visible;
        }

    }

}
