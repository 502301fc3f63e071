/*
 * Tray command that runs a packages sync when clicked and reports the outcome in a message box.
 * The outcome is an error, an empty package list, or the removed, added and updated counts. Its
 * menu item starts hidden and is shown only while a loaded user has the Member or BusinessOwner
 * role.
 */
using draterex.core.account.events;
using draterex.core.account.contracts;
using draterex.pm.package.packages_sync.contracts;
using draterex.pm.packages.services;
using draterex.connect.ui.models;
using draterex.infra.services.Message;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using draterex.infra.services.logging;
using System.Windows.Forms;

namespace draterex.connect.ui.commands
{
    internal class PackagesSyncCommand : ITrayCommand, IOnUserLoaded
    {
        /// <summary>
        /// MEF fills this by property injection after construction, so it is still null inside the
        /// constructor.
        /// </summary>
        [Import] private PackagesSyncService packagesSyncService { get; set; }

        public int SortIndex => 220;
        public UserRoleEnum[] Scope => new UserRoleEnum[] { UserRoleEnum.Member , UserRoleEnum.BusinessOwner };

        public ToolStripMenuItem MenuItem { get; private set; } = null;
        public PackagesSyncCommand()
        {
            MenuItem = new ToolStripMenuItem("Sync packages")
            {
                Visible = false
            };
            MenuItem.Click += HandleAction;
        }

        /// <summary>
        /// This is async void because it is an event handler. The try block keeps exceptions away
        /// from the UI-thread exception handler, which would end the whole app.
        /// </summary>
        public async void HandleAction(object sender, EventArgs e)
        {
            try
            {
                PackagesSyncResult result = await packagesSyncService.SyncPackages(true);

                // The error is checked before the count, so a failed sync is never reported as
                // having no packages.
                if (result.Error != null)
                {
                    Msg.Error("Packages Sync is not avalilable.\r\n\r\nCheck your internet connection.");
                    return;
                }

                if (result.PackagesCount == 0)
                {
                    Msg.Warning("No user packages found.");
                    return;
                }

                Msg.Info($"Packages have been successfully synced!\r\n\r\nRemoved: {result.Removed}\r\n\r\nAdded: {result.Added}\r\n\r\nUpdated: {result.Updated}");

            }
            catch (Exception ex)
            {
                Log.Error(ex);
                Msg.Error("Sync Packages failed :(. \n\r\n\rInformation about the error has been submitted. \n\r\n\rPlease wait for an update.");
            }
        }

        /// <summary>
        /// A null user, or any role outside Scope, hides the item again.
        /// </summary>
        public void OnUserLoaded(UserInfo user) => MenuItem.Visible = user != null && Scope.Contains(user.Role);

    }
}
