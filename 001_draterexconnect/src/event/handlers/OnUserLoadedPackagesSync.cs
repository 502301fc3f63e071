/*
 * Syncs packages when a user profile loads. It skips null users, Vendor users, cases with more
 * than two recorded sync errors, and the same user if that user synced less than a day ago. The
 * day check compares a stored last-user hash and last-sync date, both read through RegLandera,
 * with the current user and clock.
 */
using draterex.infra.constants;
using draterex.infra.services.logging;
using draterex.infra.services.reg;
using draterex.core.account.contracts;
using draterex.pm.packages.services;
using System;
using System.ComponentModel.Composition;

namespace draterex.connect.@event.handlers
{

    internal class OnUserLoadedPackagesSync : draterex.core.account.events.IOnUserLoaded
    {
        [Import]
        private PackagesSyncService PackagesSyncService { get; set; }

        /// <summary>
        /// This is async void, so the emitter cannot await the sync and does not receive any
        /// exception from SyncPackages.
        /// </summary>
        public async void OnUserLoaded(UserInfo user)
        {
            if ( user == null )
                return;

            Log.Debug("On User Loaded: Sync packages: starting...");

            // Vendor users do not sync automatically here.
            if ( user.Role == UserRoleEnum.Vendor )
            {
                Log.Debug("On User Loaded: Sync packages: skipping: Vendor role (manual sync only)");
                return;
            }

            int syncErrorCount = RegLandera.GetValueInt("ConnectSyncErrorCount", null, 0);
            // The sync stops at three or more recorded errors; with no stored count, the fallback
            // 0 lets it run.
            if ( syncErrorCount > 2 )
            {
                Log.Debug("On User Loaded: Sync packages: skipping: syncErrorCount > 2");
                return;
            }

            bool shouldSkipSyncing = LastSyncIsLessThenOneDay(user.Email);
            if ( shouldSkipSyncing )
            {
                Log.Debug("On User Loaded: Sync packages: skipping: LastSyncIsLessThenOneDay");
                return;
            }
            
            await PackagesSyncService.SyncPackages();
            Log.Debug("On User Loaded: Sync packages: completed.");
            
        }

        /// <summary>
        /// Returns true only when the last sync was by this user and less than 24 hours ago. Any
        /// missing or unparsable value returns false, so the sync proceeds.
        /// </summary>
        private bool LastSyncIsLessThenOneDay(string userEmail)
        {
            // DEBUG: for some testing it's better to have no limits
            if ( ConstEnv.IsDevApp == true )
                return false;

            int lastSyncUserId = RegLandera.GetValueInt("ConnectSyncLastUser", null, -1);
            if (lastSyncUserId == -1)
                return false;

            // The stored value is compared with the email's GetHashCode, so a different email
            // normally fails the match and forces a sync.
            if (lastSyncUserId != userEmail.GetHashCode())
                return false;

            var lastSyncDateStr = RegLandera.GetValueString("ConnectSyncLastDate");
            if ( lastSyncDateStr == null )
                return false;

            if ( DateTime.TryParse(lastSyncDateStr, out var lastSyncTime) == false )
                return false;

            // Example: last sync at 09:00 yesterday and now 10:00 today. Now minus one day is
            // 10:00 yesterday, and 09:00 is not later, so the result is false and the sync runs.
            return lastSyncTime > DateTime.Now.AddDays(-1.0);
        }

    }

}
