using draterex.connect.user;
using draterex.core.constants;
using draterex.core.services.logging;
using draterex.mso;
using draterex.utils.dynamic;
using System.Reflection;
using System.ComponentModel.Composition.Hosting;

namespace draterex.server.catalog;

internal class AppCatalog : AggregateCatalog
{
    /// <summary>
    /// Order of catalogs: this assembly, the shared mso library, the one host-specific library,
    /// then each enabled extension path.
    /// </summary>
    public AppCatalog(string[] packages)
    {
        Assembly serverDll = Assembly.GetExecutingAssembly();
        Catalogs.Add(new AssemblyCatalog(serverDll));

        string assemblyDir = serverDll.GetAssemblyDir();
        Catalogs.Add(new AssemblyCatalog(assemblyDir + "\\draterex.mso.dll"));

        // A host outside XL, PP and WD adds no host-specific library.
        switch (MsoHost.HostShort)
        {
            case EnumHostShort.XL:
                Catalogs.Add(new AssemblyCatalog(assemblyDir + "\\draterex.mso.xl.dll"));
                break;
            case EnumHostShort.PP:
                Catalogs.Add(new AssemblyCatalog(assemblyDir + "\\draterex.mso.pp.dll"));
                break;
            case EnumHostShort.WD:
                Catalogs.Add(new AssemblyCatalog(assemblyDir + "\\draterex.mso.wd.dll"));
                break;
        }

        foreach (var dllPath in packages)
            Catalogs.Add(new AssemblyCatalog(dllPath));
    }
}
