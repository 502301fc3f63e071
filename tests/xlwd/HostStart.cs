using System;
using System.ComponentModel.Composition.Hosting;
using draterex.infra;
using draterex.infra.constants;
using draterex.mso.ui.server;
using draterex.tests.mso;
using Microsoft.Win32;

namespace draterex.tests.xlwd
{
    /// <summary>
    /// The add-in's start for one host as 014 Server does it: the ribbon server composed over
    /// draterex.mso and the host library (plus a package's parts), Office's onLoad, then every
    /// IRunOnStarted* part handed the application. Puts back the HostVersion value HostBase.Init writes.
    /// </summary>
    public abstract class HostStart : IDisposable
    {
        private readonly object savedVersion;
        protected readonly FakeRibbonUI Ribbon = new FakeRibbonUI();

        protected HostStart()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP)) savedVersion = key.GetValue("HostVersion");
        }

        public void Dispose()
        {
            AppContainer.Dispose();
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
            {
                key.DeleteValue("HostVersion", false);
                if (savedVersion != null) key.SetValue("HostVersion", savedVersion);
            }
        }

        protected CustomUiServer Compose(Type hostPart, params Type[] packageParts)
        {
            var server = new CustomUiServer();
            AppContainer.Bind(server, new AggregateCatalog(new AssemblyCatalog(typeof(CustomUiServer).Assembly),
                new AssemblyCatalog(hostPart.Assembly), new TypeCatalog(packageParts)));
            server.OnLoad(Ribbon);
            return server;
        }
    }
}
