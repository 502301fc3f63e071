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
        private bool isCacheLoaded = false;
        [Import] private PackagesRegService packageRegService { get; set; }


        public PackageReg[] GetPackagesByHost(string userEmail, EnumHost host)
        {
            if (!isCacheLoaded)
            {
                hostPackagesCache = packageRegService.GetPackagesByHost(userEmail, host);
                isCacheLoaded = true;
            }
                
            return hostPackagesCache;
        }
    }
}
