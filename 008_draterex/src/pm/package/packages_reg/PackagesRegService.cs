/*
 * Builds PackageReg objects from the values stored under each package's registry key for a user
 * and host. GetPackagesByHost lists the package subkeys under a host and loads each one with
 * GetPackage. A package that throws while being read, for example because its Type is missing, is
 * logged at Info level and left out. So the result holds only the packages that could be read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Win32;
using draterex.infra.constants;
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.infra.services.pkg.contracts;
using draterex.pm.package.packages_list.contracts;
using draterex.pm.package.packages_reg.contracts;
using draterex.pm.package.contracts;
using draterex.utils.dynamic;
using draterex.utils.reg;

namespace draterex.pm.package.packages_reg
{
    [Export]
    public class PackagesRegService
    {
        public PackageReg GetPackage(string userId, EnumHost packageHost, string packageId)
        {
            var package = new PackageReg();

            // OpenKeyPackage creates the key when it is absent, so an unknown id gives an empty
            // key that then fails on the missing Type.
            using (var key = PackagesRegUtils.OpenKeyPackage(userId, packageHost, packageId))
            {
                package.Id = packageId;
                package.Name = key.GetValueString("Name");
                package.VersionInstalled = key.GetValueInt("VersionInstalled");
                package.Path = key.GetValueString("Path");
                package.Description = key.GetValueString("Description");
                package.Host = packageHost;

                // Type is required because it is parsed to an enum; without it the package cannot
                // be classified.
                var packageType = key.GetValueString("Type");
                if (string.IsNullOrEmpty(packageType))
                {
                    // Caught by GetPackagesByHost, which skips this package.
                    throw new AppException($"Package type is missing for package {packageId}");
                }

                package.Type = packageType.ToEnum<EnumPackageType>();

                package.Lic = key.GetValueString("Lic");

                // An absent StatusLoad yields -1, which is cast to the enum as it is.
                var statusLoad = key.GetValueInt("StatusLoad", -1);
                package.StatusLoad = (EnumPackageStatusLoad)statusLoad;
            }

            return package;
        }

        public PackageReg[] GetPackagesByHost(string userId, EnumHost packageHost)
        {
            var packages = new List<PackageReg>();

            var packagesKeys = PackagesRegUtils.GetRegPackagesKeys(userId, packageHost);
            foreach (var packageId in packagesKeys)
            {
                using (var packageRegKey = PackagesRegUtils.OpenKeyPackage(userId, packageHost, packageId))
                {
                    // Each package is read in its own try, so one bad key drops only that package
                    // and the list is still returned.
                    try
                    {
                        var package = GetPackage(userId, packageHost, packageId);
                        packages.Add(package);
                    }
                    catch (Exception e)
                    {
                        Log.Info($"Error getting package {packageId} for user {userId} and host {packageHost}: {e.Message}");
                    }
                }
            }

            return packages.ToArray();
        }
    }
}
