/*
 * Starts the tray application: it opens the log, quits if another process with the same name is
 * already running, then enables visual styles and runs App on the message loop. Any exception from
 * building App or from the message loop is logged, and Main then returns, which ends the process.
 */
using draterex.infra.services.logging;
using draterex.connect.ui.app;
using System;
using System.Diagnostics;
using System.Windows.Forms;
namespace draterex.connect
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Log.Init("draterex.connect.log");
            Log.Info("Landera Connect init...");

            if ( IsProcessRunning() == true )
            {
                Log.Info("Another instance is already running, exiting...");
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                var app = new App();
                Application.Run(app);
            }
            catch ( Exception e )
            {
                Log.Error(e);
            }
        }

        private static bool IsProcessRunning()
        {
            var processName = Process.GetCurrentProcess().ProcessName;
            var processes = Process.GetProcessesByName(processName);

            // The current process is always in this list, so a count above one means another copy
            // is running.
            if ( processes.Length > 1 )
            {
                return true;
            }

            return false;
        }

    }
}
