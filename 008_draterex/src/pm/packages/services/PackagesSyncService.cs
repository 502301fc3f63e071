/*
 * Brings the current user's registry package keys in line with the user's remote package list. A
 * sync reads the remote list, then deletes registry keys for package ids that are no longer in it,
 * then installs packages that have no key. Last, it reinstalls packages whose remote version is
 * newer than the installed one, each through PackageInstallService. On success it records the sync
 * time, a hash of the email and an error count of zero. A failure outside a single install is
 * logged, raises the error count and comes back in the result's Error.
 */
using draterex.connect.@event;
using draterex.infra;
using draterex.infra.constants;
using draterex.infra.services;
using draterex.infra.services.logging;
using draterex.infra.services.reg;
using draterex.core.account;
using draterex.core.account.contracts;
using draterex.pm.package.package_pull;
using draterex.pm.package.packages_list.contracts;
using draterex.pm.package.packages_reg;
using draterex.pm.package.packages_remote;
using draterex.pm.package.packages_sync.contracts;
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace draterex.pm.packages.services
{
    [Export]
    public class PackagesSyncService
    {
        [Import] private PackagesRemoteService packagesGetService { get; set; }

        [Import] private PackageInstallService packageInstallService { get; set; }

        public async Task<PackagesSyncResult> SyncPackages(bool noCache = false)
        {
            Log.Debug("Sync Packages: starting...");

            try
            {
                var user = UserServiceStatic.GetLoggedInUser();
                // Thrown into the catch below, so a missing user shows up as a result Error and
                // counts as a failed sync.
                if (user == null) throw new Exception("User profile is not available");

                var packagesUser = await packagesGetService.GetUserPackagesAsync(noCache);

                // Returns an empty result without recording a sync time or resetting the error
                // count.
                if (packagesUser == null)
                    return new PackagesSyncResult();

                var packagesUserIds = packagesUser.Select(x => x.Id).ToList();

                // This snapshot, taken across all four hosts, drives both the removal step and the
                // install step; neither step sees keys created later.
                var packagesRegKeys = PackagesRegUtils.GetRegPackagesKeys(user.Email);

                // Runs before the installs, so only keys that existed at the start of the sync can
                // be removed.
                var packagesCleanedCount = PackagesRemoveNotConnected(packagesUserIds, packagesRegKeys);

                // The update step runs afterwards on the same Package objects; a successful
                // install has already set their VersionInstalled, so it is not installed again.
                var packagesInstalledCount = await InstallMissingPackages(user, packagesUser, packagesRegKeys);

                var packagesUpdatedCount = await PackagesUpdate(user, packagesUser);

                // success refresh
                RegLandera.SetValue(DateTime.Now.ToString("s", CultureInfo.InvariantCulture), "ConnectSyncLastDate");
                // A hash of the email is stored rather than the email itself.
                RegLandera.SetValue(user.Email.GetHashCode(), "ConnectSyncLastUser");

                Log.Info($"packages updated: {packagesUpdatedCount}");

                Log.Debug("Sync Packages: completed.");

                RegLandera.SetValue(0, "ConnectSyncErrorCount");

                return new PackagesSyncResult
                {
                    PackagesCount = packagesUser.Length,
                    Removed = packagesCleanedCount,
                    Added = packagesInstalledCount,
                    Updated = packagesUpdatedCount
                };
            }
            catch (Exception e)
            {
                Log.Error(e);
                // The count grows by one for each failed sync and goes back to 0 on the next
                // success.
                var syncErrorCount = RegLandera.GetValueInt("ConnectSyncErrorCount");
                RegLandera.SetValue(syncErrorCount + 1, "ConnectSyncErrorCount");
                return new PackagesSyncResult { Error = e.Message };
            }
        }

        private async Task<int> PackagesUpdate(UserInfo user, Package[] packagesUser)
        {
            var packagesUpdatedCount = 0;

            // For example, remote version 5 with version 4 installed is updated; an equal or lower
            // remote version is left alone.
            var packagesToUpdate = packagesUser.Where(p => p.Version > p.VersionInstalled).ToList();

            foreach (var packageToUpdate in packagesToUpdate)
            {
                try
                {
                    // Installs run one after another because they share the install service's
                    // Status and cancellable fields; a failure is logged and skipped.
                    await packageInstallService.PackageInstall(user.Email, packageToUpdate);
                    packagesUpdatedCount++;
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            return packagesUpdatedCount;
        }

        private async Task<int> InstallMissingPackages(UserInfo user, Package[] packagesUser,
            System.Collections.Generic.Dictionary<string, string> packagesRegKeys)
        {
            var packagesInstalledCount = 0;

            // A package counts as missing when its id has no key under any of the scanned hosts,
            // whatever its own host is.
            var packagesToInstall = packagesUser.Where(p => !packagesRegKeys.ContainsKey(p.Id)).ToList();

            foreach (var packageToInstall in packagesToInstall)
            {
                try
                {
                    await packageInstallService.PackageInstall(user.Email, packageToInstall);
                    packagesInstalledCount++;
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            Log.Info($"packages installed: {packagesInstalledCount}");

            return packagesInstalledCount;
        }

        private int PackagesRemoveNotConnected(System.Collections.Generic.List<string> packagesUserIds,
            System.Collections.Generic.Dictionary<string, string> packagesRegKeys)
        {
            var packagesCleaned = 0;

            foreach (var packageRegKey in packagesRegKeys)
            {
                if (!packagesUserIds.Contains(packageRegKey.Key))
                {
                    // DeleteSubKey removes only a key that has no subkeys and throws otherwise,
                    // which ends the sync in its catch.
                    Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(packageRegKey.Value);
                    packagesCleaned++;
                }
            }

            Log.Info($"packages cleaned: {packagesCleaned}");
            return packagesCleaned;
        }
    }
}
