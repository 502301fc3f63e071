/*
 * Provides the Exit tray item, offered to all three roles, which ends the Windows Forms message
 * loop.
 */
using draterex.connect.ui.models;
using draterex.core.account.contracts;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace draterex.connect.ui.commands
{
    internal class AppExit : ITrayCommand
    {
        /// <summary>
        /// 990 is the highest sort index among these commands, which puts Exit last in the menu.
        /// </summary>
        public int SortIndex { get => 990; }
        public UserRoleEnum[] Scope => new UserRoleEnum[]{ UserRoleEnum.Vendor, UserRoleEnum.ProUser, UserRoleEnum.ProTestUser };

        public AppExit()
        {
            const string MENU_TITLE = "Exit";

            MenuItem = new ToolStripMenuItem(MENU_TITLE)
            {
                Visible = true,
            };
            MenuItem.Click += HandleExitClick;
        }

        public ToolStripMenuItem MenuItem { get; private set; }

        private void HandleExitClick(object sender, EventArgs e = null)
        {
            // Application.Exit closes the forms and makes Application.Run in Main return, which
            // ends the process.
            Application.Exit();
        }
    }

}
