/*
 * When a user loads, decides whether to run a package sync. It skips when there is no user, when
 * the user is a Vendor, when the stored sync error count is above 2, and when the last sync was
 * for the same user within the past day. Otherwise it awaits
 * PackagesSyncService.SyncPackages(false).
 */
using draterex.core.account.contracts;
using draterex.core.account.events;
using draterex.core.packages.services;
using draterex.core.services.logging;
using draterex.core.services.reg;
using System;
using System.ComponentModel.Composition;

namespace draterex.connect._event.handlers
{
    class OnUserLoadedPackagesSync : IOnUserLoaded
    {
        [Import] IPackagesSyncService PackagesSyncService { get; set; }

        public async void OnUserLoaded(UserInfo user)
        {
            if (user == null)
                return;

            Log.Debug($"On User Loaded: Sync packages: starting...", nameof(OnUserLoaded));
            if (user.Role == UserRoleEnum.Vendor)
            {
                Log.Debug($"On User Loaded: Sync packages: skipping: Vendor role (manual sync only)", nameof(OnUserLoaded));
                return;
            }

            int syncErrorCount = RegLandera.GetValueInt("ConnectSyncErrorCount", null, 0);
            // Counts of 0, 1 and 2 still allow a sync; 3 or more stop automatic syncing.
            if (syncErrorCount > 2)
            {
                Log.Debug($"On User Loaded: Sync packages: skipping: syncErrorCount > 2", nameof(OnUserLoaded));
                return;
            }

            bool shouldSkipSyncing = LastSyncIsLessThenOneDay(user.Email);
            if (shouldSkipSyncing)
            {
                Log.Debug($"On User Loaded: Sync packages: skipping: LastSyncIsLessThenOneDay", nameof(OnUserLoaded));
                return;
            }

            await PackagesSyncService.SyncPackages(false);
            Log.Debug($"On User Loaded: Sync packages: completed.", nameof(OnUserLoaded));
        }

        bool LastSyncIsLessThenOneDay(string userEmail)
        {
            // The last synced user is stored as the hash of their email, and -1 is read as no
            // record.
            int connectSyncLastUserEmailHash = RegLandera.GetValueInt("ConnectSyncLastUser");
            if (connectSyncLastUserEmailHash == -1)
                return false;

            // A stored hash from a different user means this user has no recent sync, so a sync
            // runs.
            if (connectSyncLastUserEmailHash != userEmail.GetHashCode())
                return false;

            string lastSyncDateString = RegLandera.GetValueString("ConnectSyncLastDate");
            if (lastSyncDateString == null)
                return false;

            if (!DateTime.TryParse(lastSyncDateString, out DateTime lastSyncDate))
                return false;

            // Example: the last sync was at 10:00 yesterday and it is now 09:00 today. The cutoff
            // is 09:00 yesterday and the stored time is later, so this returns true and the sync
            // is skipped.
            return lastSyncDate > DateTime.Now.AddDays(-1);
        }


    }
}
