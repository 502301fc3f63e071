/*
 * Fetches the signed-in user's package list from the API at user/packages and matches each entry
 * with what the current user registry holds for it. The result is a set of Package objects with
 * installed version, path and load status. The list is cached per user email until noCache is
 * passed or a different user is signed in. GetUsedHosts gives the distinct hosts in that list and
 * returns an empty array on any error. Reading a package also writes its remote name into its
 * existing registry key.
 */
using draterex.infra.constants;
using draterex.infra.exceptions;
using draterex.infra.services;
using draterex.infra.services.api;
using draterex.infra.services.logging;
using draterex.infra.services.pkg.contracts;
using draterex.infra.services.reg;
using draterex.core.account;
using draterex.pm.package.contracts;
using draterex.pm.package.packages_list.contracts;
using draterex.pm.package.packages_reg;
using draterex.pm.package.packages_reg.contracts;
using draterex.pm.package.packages_remote.contracts;
using draterex.utils.dynamic;
using draterex.utils.reg;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace draterex.pm.package.packages_remote
{
    [System.ComponentModel.Composition.Export]
    public class PackagesRemoteService
    {
        private const string URL_API_PACKAGES = "user/packages";
        private Package[] _packagesExtended = null;
        private string _packagesUserEmail = null;

        public async Task<Package[]> GetUserPackagesAsync(bool noCache = false)
        {
            // Dropping the cache here forces the API call below.
            if (noCache)
            {
                _packagesExtended = null;
            }

            var user = UserServiceStatic.GetLoggedInUser();
            if (user == null)
            {
                Log.Warning("User profile is null. Can't get user packages.");
                // With no user, an empty array is returned and the cache is left untouched.
                return Enumerable.Empty<Package>().ToArray();
            }

            // The list is kept for one user: after a sign-out another user gets their own.
            if (_packagesUserEmail != user.Email)
            {
                _packagesExtended = null;
            }

            if (_packagesExtended == null)
            {
                var packagesExtended = new List<Package>();

                var token = RegLanderaAuth.Token;
                // API failures propagate to the caller. The cache is still null at this point, so
                // the next call tries again.
                var packagesRemote = await ApiClient.GetAsync<PackageRemote[]>(URL_API_PACKAGES, token);

                Log.Debug($"User packages count: {packagesRemote.Length}");

                foreach (var packageRemote in packagesRemote)
                {
                    var package = GetAddinPackage(user.Email, packageRemote);
                    packagesExtended.Add(package);
                }

                _packagesExtended = packagesExtended.ToArray();
                // The email is saved together with the finished list, so a failure partway through
                // leaves no cache behind.
                _packagesUserEmail = user.Email;
            }

            return _packagesExtended;
        }

        public async Task<EnumHost[]> GetUsedHosts()
        {
            try
            {
                var addins = await GetUserPackagesAsync();
                // Hosts come back in first-seen order; for example, packages on Excel, Excel and
                // Word give Excel and Word.
                return addins.GroupBy(a => a.Host)
                    .Select(a => a.Key)
                    .ToArray();
            }
            catch (ApiRequestException ae)
            {
                // A request the user cancelled is not logged; other API failures are, and both
                // return an empty array.
                if (ae.Status != ApiRequestStatus.CancelledByUser)
                {
                    Log.Error(ae);
                }

                return Enumerable.Empty<EnumHost>().ToArray();
            }
            catch (Exception e)
            {
                Log.Error(e);
                return Enumerable.Empty<EnumHost>().ToArray();
            }
        }

        /// <summary>
        /// userId is the user's email here, used to build the registry key path.
        /// </summary>
        public Package GetAddinPackage(string userId, PackageRemote packageRemote)
        {
            var package = new Package(packageRemote);

            // Opened, not created: a package with no key is not installed yet, and the sync installs it.
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegLandera.GetKeyAddinFromHive(userId, package.Host, package.Id), true))
            {
                // With no key, the package is reported as NotFound and nothing is written.
                if (key == null)
                {
                    package.StatusLoad = EnumPackageStatusLoad.NotFound;
                    return package;
                }

                // The remote name overwrites the stored one, so registry readers such as
                // PackagesRegService see the current name.
                key.SetValueOrThrow("Name", package.Name);
                package.VersionInstalled = key.GetValueInt("VersionInstalled");
                package.Path = key.GetValueString("Path");
                // -1 means the key has no StatusLoad and maps to NotFound, the same as a missing
                // key.
                var addinStatusLoad = key.GetValueInt("StatusLoad", -1);
                package.StatusLoad = addinStatusLoad == -1
                    ? EnumPackageStatusLoad.NotFound
                    : (EnumPackageStatusLoad)addinStatusLoad;
            }

            return package;
        }
    }
}
