/*
 * Exports the Login tray item, which is shown only while no user is loaded. Clicking it opens the
 * non-modal LoginForm, and the item stays disabled until that form closes. Because it is exported,
 * the first-run handler can get it from the container and call its click handler directly.
 */
using draterex.core.account.login.ui;
using draterex.connect.ui.models;
using draterex.core.account.events;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using draterex.core.account.contracts;

namespace draterex.connect.ui.commands
{

    [Export]
    internal class UserLoginCommand : ITrayCommand, IOnUserLoaded
    {

        public int SortIndex { get => 100; }
        public UserRoleEnum[] Scope => new UserRoleEnum[] { UserRoleEnum.Vendor, UserRoleEnum.ProUser, UserRoleEnum.ProTestUser };
        public ToolStripMenuItem MenuItem { get; private set; }

        public UserLoginCommand()
        {
            const string MENU_TITLE = "Login";

            MenuItem = new ToolStripMenuItem(MENU_TITLE)
            {
                Visible = false,    // this starts invisible
            };

            MenuItem.Click += LoginAction_Click;
        }

        public void LoginAction_Click(object sender, EventArgs e)
        {
            if ( Application.OpenForms.Count > 0 )
            {
                // FIX messagebox error if forms exist (also for vanila DP)
                return;
            }
            
            var loginForm = new LoginForm();
            loginForm.FormClosed += Form_FormClosed;

            MenuItem.Enabled = false;
            // Show returns at once, unlike ShowDialog. While the window is open, the disabled item
            // and the OpenForms check keep a second login window from opening.
            loginForm.Show();
        }
        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            MenuItem.Enabled = true;
        }

        public void OnUserLoaded(UserInfo user)
        {
            // Hidden once a user loads, and shown again when the broadcast carries null.
            MenuItem.Visible = user == null;
        }
    }

}
