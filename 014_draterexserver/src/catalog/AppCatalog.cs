using draterex.infra.constants;
using draterex.core.services.logging;
using draterex.mso;
using draterex.utils.dynamic;
using System.Reflection;
using System.ComponentModel.Composition.Hosting;

namespace draterex.server.catalog;

internal class AppCatalog : AggregateCatalog
{
    /// <summary>
    /// Order of catalogs: this assembly, the account library, the shared mso library, the one
    /// host-specific library, then each enabled extension path.
    /// </summary>
    public AppCatalog(string[] packages)
    {
        Assembly serverDll = Assembly.GetExecutingAssembly();
        Catalogs.Add(new AssemblyCatalog(serverDll));
        // The account library: IUserService, which the start-up hook OnStartedLoadUser imports.
        Catalogs.Add(new AssemblyCatalog(typeof(draterex.core.account.IUserService).Assembly));

        string assemblyDir = serverDll.GetAssemblyDir();
        Catalogs.Add(new AssemblyCatalog(assemblyDir + "\\draterex.mso.dll"));

        // A host outside XL, PP and WD adds no host-specific library.
        switch (MsoHost.HostShort)
        {
            case EnumHostShort.Xl:
                Catalogs.Add(new AssemblyCatalog(assemblyDir + "\\draterex.mso.xl.dll"));
                break;
            case EnumHostShort.Pp:
                Catalogs.Add(new AssemblyCatalog(assemblyDir + "\\draterex.mso.pp.dll"));
                break;
            case EnumHostShort.Wd:
                Catalogs.Add(new AssemblyCatalog(assemblyDir + "\\draterex.mso.wd.dll"));
                break;
        }

        foreach (var dllPath in packages)
            Catalogs.Add(new AssemblyCatalog(dllPath));
    }
}
