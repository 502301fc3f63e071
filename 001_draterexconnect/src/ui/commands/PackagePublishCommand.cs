/*
 * Tray menu command for publishing a local package. The menu item starts hidden and becomes
 * visible only when a Vendor user loads. A click opens PackageSubmitForm modally, and the item
 * stays disabled until the form closes.
 */
using draterex.connect.ui.models;
using draterex.core.account.contracts;
using draterex.core.account.events;
using draterex.pm.package.package_submit;
using draterex.core.services.logging;
using System;
using System.Windows.Forms;

namespace draterex.connect.ui.commands
{
    class PackagePublishCommand : ITrayCommand, IOnUserLoaded
    {
        public int SortIndex => 250;
        public UserRoleEnum[] Scope => new[] { UserRoleEnum.Vendor };

        public ToolStripMenuItem MenuItem { get; private set; }

        public PackagePublishCommand()
        {
            MenuItem = new ToolStripMenuItem("Publish local package")
            {
                Visible = false
            };
            MenuItem.Click += HandleAction;
        }


        public void HandleAction(object sender, EventArgs e)
        {
            try
            {

                // Any form that is already open, including another submit form, blocks opening a
                // new one.
                if (Application.OpenForms.Count > 0)
                    return;

                PackageSubmitForm packagePublishForm = new PackageSubmitForm();
                packagePublishForm.FormClosed += Form_FormClosed;
                // The item is disabled before ShowDialog and re-enabled in Form_FormClosed, so it
                // cannot start a second publish while this one is open.
                MenuItem.Enabled = false;
                packagePublishForm.ShowDialog();
            }
            catch (Exception exception)
            {
                Log.Error(exception, false);
            }

        }



        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            MenuItem.Enabled = true;
        }

        public void OnUserLoaded(UserInfo user)
        {
            // A null user hides the item.
            MenuItem.Visible = user != null ? user.Role == UserRoleEnum.Vendor : false;
        }
    }
}
