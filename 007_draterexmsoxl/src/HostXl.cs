using Microsoft.Office.Interop.Excel;
using System.ComponentModel.Composition;
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.mso.host;
using draterex.mso.xl.extensions;
using System;

namespace draterex.mso.xl
{
    [Export()]
    public class HostXl : HostBase, IRunOnStartedXl, IDisposable
    {
        public void RunOnStartedXl(Application app)
        {
            Log.Debug("HostXl starting...");
            // A null host is rejected here so the delegates below never run against a missing
            // application.
            Application = app ?? throw new AppException("host object is null");
            Init($"{app.Version}.{app.Build}");

            // Both delegates read Application at call time, so they follow any later reassignment
            // or disposal (the handle is then IntPtr.Zero).
            HasOpenDocs = () => Application?.GetWorkbookActive(false) != null;
            GetWindowHandle = () => (IntPtr)(Application?.Hwnd ?? 0);
        }      

        public Application Application { get; private set; }

        public void Dispose()
        {
            if(Application != null)
                Application = null;
        }
    }
}
