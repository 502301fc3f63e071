/*
 * Reads and writes the registry values that record an installed add-in for a user and host, using
 * the RegLandera key helpers. RegisterAddin is the last step of an install. It writes the
 * extracted file's path, load status On, installed version and type under the add-in's key in the
 * current user hive. If the extracted file is missing, it removes that key instead and throws.
 * GetStatus and SetStatusLoad touch only the StatusLoad number.
 */
using System;
using System.IO;
using draterex.infra.constants;
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.infra.services.pkg.contracts;
using draterex.infra.services.reg;
using draterex.pm.package.packages_list.contracts;
using draterex.utils.dynamic;
using draterex.utils.reg;

namespace draterex.pm.package.package_pull
{
    public static class PackageRegService
    {
        public static EnumPackageStatusLoad GetStatus(string userId, EnumHost host, string addinId)
        {
            if (addinId == null) throw new ArgumentNullException(nameof(addinId));
            // Undefined counts as a missing host, so it is rejected before any key path is built.
            if (host == EnumHost.Undefined) throw new ArgumentNullException(nameof(host));

            // -1 is the default for an absent value and maps to NotFound; any other number is cast
            // to the enum as it is.
            var status = RegLandera.GetValueInt("StatusLoad", RegLandera.GetKeyAddin(userId, host, addinId), -1);
            if (status == -1)
                return EnumPackageStatusLoad.NotFound;

            return (EnumPackageStatusLoad)status;
        }

        public static void SetStatusLoad(string userId, EnumHost host, string addinId, EnumPackageStatusLoad status)
        {
            if (addinId == null) throw new ArgumentNullException(nameof(addinId));
            if (host == EnumHost.Undefined) throw new ArgumentNullException(nameof(host));

            RegLandera.SetValue((int)status, "StatusLoad", RegLandera.GetKeyAddin(userId, host, addinId));
        }

        public static void RegisterAddin(string userId, Package pkg, string extractFolder)
        {
            // Only this one file is checked; for example, folder C:\x and file a.xlam give
            // C:\x\a.xlam.
            var file = Path.Combine(extractFolder, pkg.FileName);
            var addinRegKeyPath = RegLandera.GetKeyAddinFromHive(userId, pkg.Host, pkg.Id);

            if (File.Exists(file))
            {
                // CreateSubKey opens the key for writing, or creates it along with any missing
                // parents.
                using (var addinRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(addinRegKeyPath, true))
                {
                    addinRegKey.SetValueOrThrow("Path", file);
                    addinRegKey.SetValueOrThrow("StatusLoad", (int)EnumPackageStatusLoad.On);
                    addinRegKey.SetValueOrThrow("VersionInstalled", pkg.Version);
                    addinRegKey.SetValueOrThrow("Type", pkg.Type.ToString());
                }

                // The sync's update step reads the same object: a package just installed is not installed again.
                pkg.VersionInstalled = pkg.Version;
            }
            else
            {
                Log.Error($"file not found: {file}. Deleting registry key: {addinRegKeyPath}");
                // Removes the key and its subkeys; false means no error if the key is already
                // gone. The throw that follows fails the install.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(addinRegKeyPath, false);
                throw new FileNotFoundException("file not found", file);
            }
        }
    }
}
