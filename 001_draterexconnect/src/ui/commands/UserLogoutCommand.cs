/*
 * Adds a Logout item that is shown only while a user is loaded and is labelled with that user's
 * name. Clicking it calls the imported login service to sign out.
 */
using draterex.core.account;
using draterex.connect.ui.models;
using draterex.core.account.events;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using draterex.core.account.contracts;

namespace draterex.connect.ui.commands
{
    internal class UserLogoutCommand : ITrayCommand, IOnUserLoaded
    {
        /// <summary>
        /// MEF supplies this; the click handler relies on composition having set it.
        /// </summary>
        [Import] private ILoginService loginService { get; set; }

        public int SortIndex { get => 105; }
        public UserRoleEnum[] Scope => new UserRoleEnum[]{ UserRoleEnum.Vendor, UserRoleEnum.ProUser, UserRoleEnum.ProTestUser };
        public ToolStripMenuItem MenuItem { get; private set; }

        public UserLogoutCommand()
        {
            const string MENU_TITLE = "Logout";

            MenuItem = new ToolStripMenuItem(MENU_TITLE)
            {
                Visible = false
            };

            MenuItem.Click += LogoutAction_Click;
        }

        private void LogoutAction_Click(object sender, EventArgs e)
        {
            loginService.Logout();
        }

        public void OnUserLoaded(UserInfo user)
        {
            bool visibility = (user != null);
            MenuItem.Visible = visibility;
            // The text is set only for a non-null user, so a hidden item keeps the last name in
            // its label until the next load.
            if ( visibility == true )
                MenuItem.Text = $"Log out ({user.Name})";
        }

    }

}
