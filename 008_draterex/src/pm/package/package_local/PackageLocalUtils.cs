using System.IO;
using draterex.infra.constants;
using draterex.infra.services.pkg;
using draterex.pm.package.contracts;
using draterex.pm.package.package_metadata;
using draterex.pm.package.packages_reg.contracts;
using draterex.utils.serialization;
using draterex.utils.text;

namespace draterex.pm.package.package_local
{
    /// <summary>
    /// Utilities for local package operations
    /// </summary>
    public static class PackageLocalUtils
    {
        /// <summary>
        /// Gets the main folder for a local package
        /// </summary>
        /// <param name="packageId">The package ID</param>
        /// <returns>The package root directory path</returns>
        public static string GetPackageLocalMainFolder(string packageId)
        {
            // Each package gets its own folder named by its id under the install root's "packages"
            // folder. For example, id "abc" gives INSTALL_ROOT\packages\abc. An id that is a
            // rooted path would make Path.Combine drop the earlier parts.
            return Path.Combine(ConstFolders.INSTALL_ROOT, "packages", packageId);
        }

        /// <summary>
        /// Gets the full path to a file in a packages directory
        /// </summary>
        /// <param name="packageId">The package ID</param>
        /// <param name="fileName">The file name</param>
        /// <returns>The full file path</returns>
        public static string GetPackageLocalPath(string packageId, string fileName)
        {
            // The file name is taken relative to the package folder, so "main.dll" for id "abc"
            // gives INSTALL_ROOT\packages\abc\main.dll.
            return Path.Combine(GetPackageLocalMainFolder(packageId), fileName);
        }
    }
}
