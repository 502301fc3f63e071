/*
 * Returns a user's registry packages for one host, keeping the last result so repeated calls for
 * the same user and host do not read the registry again.
 */
using draterex.infra.constants;
using draterex.infra.services.api;
using draterex.infra.services.logging;
using draterex.infra.services.reg;
using draterex.pm.package.packages_list.contracts;
using draterex.pm.package.packages_reg;
using draterex.pm.package.packages_reg.contracts;
using System.ComponentModel.Composition;

namespace draterex.pm.package.packages_list
{
    [Export]
    public class PackagesListService
    {
        private PackageReg[] hostPackagesCache = null;
        /// <summary>
        /// Tells "nothing loaded yet" apart from a loaded empty list; cacheHost has no meaning
        /// until this is true.
        /// </summary>
        private bool isCacheLoaded = false;
        private string cacheUserEmail = null;
        private EnumHost cacheHost;
        [Import] private PackagesRegService packageRegService { get; set; }


        public PackageReg[] GetPackagesByHost(string userEmail, EnumHost host)
        {
            // The cache holds one user's packages of one host: another user or host loads its own.
            if (!isCacheLoaded || userEmail != cacheUserEmail || host != cacheHost)
            {
                // Nothing in this class clears the cache, so registry changes made after a load
                // show only once the user or host changes.
                hostPackagesCache = packageRegService.GetPackagesByHost(userEmail, host);
                cacheUserEmail = userEmail;
                cacheHost = host;
                isCacheLoaded = true;
            }
                
            // The same array is handed to every caller, so a change to its elements is seen by all
            // of them.
            return hostPackagesCache;
        }
    }
}
