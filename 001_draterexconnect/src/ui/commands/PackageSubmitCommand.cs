/*
 * Adds a "Submit local package" item for Vendor users that opens PackageSubmitForm as a modal
 * dialog and stays disabled until that form closes. Unlike the add command, it has no separator of
 * its own.
 */
using draterex.connect.ui.models;
using draterex.infra.services.logging;
using draterex.core.account.events;
using draterex.core.account.contracts;
using draterex.pm.package.package_submit;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace draterex.connect.ui.commands
{
    internal class PackageSubmitCommand : ITrayCommand, IOnUserLoaded
    {
        public int SortIndex { get => 250; }
        public UserRoleEnum[] Scope => new UserRoleEnum[]{ UserRoleEnum.Vendor };
        public ToolStripMenuItem MenuItem { get; private set; }

        public PackageSubmitCommand()
        {
            MenuItem = new ToolStripMenuItem("Submit local package")
            {
                Visible = false,
            };
            MenuItem.Click += HandleAction;
        }

        public void HandleAction(object sender, EventArgs e)
        {
            try
            {
                // Another open form blocks the click so dialogs do not stack; in that case the
                // item stays enabled.
                if ( Application.OpenForms.Count > 0 )
                {
                    return;
                }

                var currentForm = new PackageSubmitForm();
                currentForm.FormClosed += Form_FormClosed;
                // ShowDialog blocks here, and Form_FormClosed enables the item again once the form
                // closes.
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
            // A null user or any non-Vendor role hides the item, matching the Vendor-only Scope.
            MenuItem.Visible = (user != null) && (user.Role == UserRoleEnum.Vendor);
        }
    }
}
