/*
 * Adds an "Add local package" item with a separator, for Vendor users only. Clicking it opens
 * PackageLinkForm as a modal dialog, and the item stays disabled until the form closes.
 */
using draterex.connect.ui.models;
using draterex.infra.services.logging;
using draterex.core.account.events;
using draterex.core.account.contracts;
using draterex.pm.package.package_add;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace draterex.connect.ui.commands
{
    internal class PackageAddCommand : ITrayCommandSeparated, IOnUserLoaded
    {
        public int SortIndex { get => 240; }
        public UserRoleEnum[] Scope => new UserRoleEnum[]{ UserRoleEnum.Vendor };
        public ToolStripMenuItem MenuItem { get; private set; }
        public ToolStripSeparator Separator { get; private set; }

        public PackageAddCommand()
        {
            MenuItem = new ToolStripMenuItem("Add local package")
            {
                Visible = false,
            };

            MenuItem.Click += HandleAction;
            Separator = new ToolStripSeparator() {Visible = false};
        }

        private void HandleAction(object sender, EventArgs e)
        {
            try
            {
                // Any open form blocks the click, so dialogs do not stack; in that case the item
                // stays enabled.
                if ( Application.OpenForms.Count > 0 )
                {
                    return;
                }

                var currentForm = new PackageLinkForm();
                currentForm.FormClosed += Form_FormClosed;
                // The item is disabled before ShowDialog, which blocks until the form closes;
                // Form_FormClosed then enables it again.
                MenuItem.Enabled = false;            
                currentForm.ShowDialog();
                currentForm.Dispose();
            }
            catch(Exception ex)
            {
                Log.Error(ex);
            }
        }
        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            MenuItem.Enabled = true;
        }

        public void OnUserLoaded(UserInfo user)
        {
            // Visible only for a loaded Vendor user; the item and separator toggle together.
            bool visible = (user != null) && (user.Role == UserRoleEnum.Vendor);
            MenuItem.Visible = visible;
            Separator.Visible = visible;
        }

    }

}
