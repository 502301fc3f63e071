/*
 * Aggregates MEF assembly catalogs so the container finds exports in this assembly, in
 * AppContainer's assembly, and in three more assemblies located through marker types.
 */
using draterex.infra;
using System.ComponentModel.Composition.Hosting;

namespace draterex.connect.ui.app
{
    public class AppCatalog : AggregateCatalog
    {
        public AppCatalog()
        {
            Catalogs.Add(new AssemblyCatalog(GetType().Assembly));
            Catalogs.Add(new AssemblyCatalog(typeof(AppContainer).Assembly));
            Catalogs.Add(new AssemblyCatalog(typeof(pm.version.AssemblyInfoVersion).Assembly));
            Catalogs.Add(new AssemblyCatalog(typeof(pm.package.AssemblyInfoPackage).Assembly));
            Catalogs.Add(new AssemblyCatalog(typeof(core.account.AssemblyInfoAccount).Assembly));
        }
    }
}
