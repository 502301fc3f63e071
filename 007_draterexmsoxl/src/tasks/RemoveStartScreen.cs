using draterex.infra.services.logging;
using draterex.mso.constants;
using draterex.mso.host;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.ComponentModel.Composition;

namespace draterex.mso.xl.tasks
{
    /// <summary>
    /// Remove Show Start Screen option
    /// Disable showing start screen when opening https://support.office.com/en-us/article/Disable-showing-the-Start-screen-when-Excel-starts-31473e98-438a-413c-b38b-c1c151de3841
    /// </summary>
    [PartNotDiscoverable()]
    public class RemoveStartScreen : IRunOnStartedXl
    {
        /// <summary>
        /// Order 100 places this after the event wiring tasks, which use lower values.
        /// </summary>
        public int Order { get { return 100; } }

        public void Dispose() { }

        public void RunOnStartedXl(Application application)
        {
            // The value is read with a default of 0, and a missing key gives null, so both count as
            // not yet disabled.
            var subKey = $@"{ConstMsoReg.REG_KEY_OFFICE}\Excel\Options";
            string valueName = "DisableBootToOfficeStart";

            // Only Excel 2013 (major version 15) is changed, and an existing value of 1 is left as
            // is so the registry is written once.
            if (MsoHost.HostVersion.Major != 15
                || (Registry.GetValue(subKey, valueName, 0) as int? ?? 0) == 1)
                return;

            try
            {
                // A failed registry write is only logged, so startup of other tasks goes on.
                Registry.SetValue(subKey, valueName, 1);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
    }
}
