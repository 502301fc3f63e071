/*
 * Adds the update item with a separator that is always shown. Its label and enabled state follow
 * the version status broadcast at startup, and clicking it opens FormCheckForUpdate as a modal
 * dialog. In dev builds the item starts disabled, and only a VersionIsOk or VersionIsStale status
 * enables it.
 */
using draterex.connect.ui.models;
using draterex.core.account.contracts;
using draterex.pm.version.update.ui;
using draterex.pm.version.version;
using draterex.pm.version.version.events;
using draterex.infra.services.logging;
using draterex.infra.constants;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace draterex.connect.ui.commands
{
    internal class AppCheckForUpdatesCommand : ITrayCommandSeparated, IOnAppVersionCheckedHandler
    {
        public int SortIndex { get => 900; }
        public UserRoleEnum[] Scope => new UserRoleEnum[] { UserRoleEnum.Vendor, UserRoleEnum.ProUser, UserRoleEnum.ProTestUser };
        public ToolStripMenuItem MenuItem { get; private set; }
        /// <summary>
        /// Holds the last status received. RunOnVersionChecked sets it, and nothing else in this
        /// class reads it.
        /// </summary>
        public VersionStatusEnum VersionStatus { get; set; }
        public ToolStripSeparator Separator { get; } = new ToolStripSeparator();

        public AppCheckForUpdatesCommand()
        {
            const string MENU_TITLE = "Check for updates";

            // Dev builds start disabled; a VersionIsOk or VersionIsStale status later enables the
            // item whatever the build.
            MenuItem = new ToolStripMenuItem(MENU_TITLE)
            {
                Enabled = ConstEnv.IsDevApp == false,
            };

            MenuItem.Click += HandleAction;
        }

        #region Click Action on Command
        public void HandleAction(object sender, EventArgs e)
        {
            if ( Application.OpenForms.Count > 0 )
            {
                // FIX messagebox error if forms exist (also for vanila DP)
                return;
            }

            var currentForm = new FormCheckForUpdate();
            currentForm.FormClosing += Form_FormClosing;

            try
            {
                // The item is disabled while the modal dialog is up. Form_FormClosing enables it
                // again, and the catch does the same if ShowDialog throws.
                MenuItem.Enabled = false;
                currentForm.ShowDialog();
                currentForm.Dispose();
            }
            catch ( Exception ex )
            {
                Log.Error(ex);
                MenuItem.Enabled = true;
            }
        }
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            MenuItem.Enabled = true;

            var currentForm = (FormCheckForUpdate)sender;
            // Unsubscribing releases the handler from this form; each click creates a new form and
            // subscribes again.
            currentForm.FormClosing -= Form_FormClosing;
        }
        #endregion

        public void RunOnVersionChecked(VersionStatusEnum versionStatus)
        {
            VersionStatus = versionStatus;
            // Any other status leaves the text and enabled state unchanged. Example: VersionIsStale
            // renames the item to Update, and it still opens the same check form.
            switch ( VersionStatus )
            {
                case VersionStatusEnum.VersionIsOk:
                    MenuItem.Text = "Check for updates";
                    MenuItem.Enabled = true;
                    break;
                case VersionStatusEnum.VersionIsStale:
                    MenuItem.Text = "Update";
                    MenuItem.Enabled = true;
                    break;
                case VersionStatusEnum.Error:
                    MenuItem.Text = "Update check error";
                    MenuItem.Enabled = false;
                    break;
            }
        }
    }

}
