/*
 * Finds and opens package keys in the current user registry hive, using the RegLandera path
 * helpers. One overload collects add-in keys under four hosts into a map from id to key path,
 * which the sync compares with the remote list. The other overload lists the package ids under a
 * single host. OpenKeyPackage creates a package key if it does not exist.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using draterex.infra;
using draterex.infra.constants;
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.infra.services.reg;
using draterex.pm.package.packages_list.contracts;

namespace draterex.pm.package.packages_reg
{
    public static class PackagesRegUtils
    {
        public static Dictionary<string, string> GetRegPackagesKeys(string userId)
        {
            var result = new Dictionary<string, string>();

            // The hosts are scanned in this order: Shared, Excel, Word, then PowerPoint.
            var hosts = new[]
                { EnumHost.Shared, EnumHost.Excel, EnumHost.Word, EnumHost.PowerPoint };
            foreach (var host in hosts)
            {
                using (var addinsHostRegKey = RegLandera.OpenKeyAddinsHost(userId, host))
                {
                    var addinsInHost = addinsHostRegKey.GetSubKeyNames();
                    foreach (var addinName in addinsInHost)
                    {
                        // Dictionary.Add throws ArgumentException when one id appears under two
                        // hosts, and that throw ends the whole scan.
                        result.Add(addinName, RegLandera.GetKeyAddinFromHive(userId, host, addinName));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Получить все ключи пакетов для указанного пользователя и хоста
        /// </summary>
        public static string[] GetRegPackagesKeys(string userId, EnumHost packageHost)
        {
            var result = new List<string>();

            using (var packagesHost = OpenKeyPackages(userId, packageHost))
            {
                // Each subkey name is a package id, returned in the order the registry gives.
                var packageIds = packagesHost.GetSubKeyNames();
                foreach (var packageId in packageIds)
                {
                    result.Add(packageId);
                }
            }

            return result.ToArray();
        }



        public static RegistryKey OpenKeyPackage(string userId, EnumHost keyHost, string packageId)
        {
            var packageFullKey = RegLandera.GetKeyAddinFromHive(userId, keyHost, packageId);
            // CreateSubKey opens the key for writing and creates it, with any missing parents,
            // when absent; the caller must dispose it.
            return Registry.CurrentUser.CreateSubKey(packageFullKey);
        }

        public static RegistryKey OpenKeyPackages(string userId, EnumHost keyHost)
        {
            return RegLandera.OpenKeyAddinsHost(userId, keyHost);
        }
    }
}
