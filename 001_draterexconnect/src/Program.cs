/*
 * Starts the tray application: it opens the log, quits if another process with the same name is
 * already running, then enables visual styles and runs App on the message loop. Any exception from
 * building App or from the message loop is logged, and Main then returns, which ends the process.
 */
using draterex.infra.services.logging;
using draterex.connect.ui.app;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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

            // Under Mono on Linux another copy runs as "mono landera.exe" and reports the
            // runtime's name, so copies are found by the exe on their command line.
            if ( Environment.OSVersion.Platform == PlatformID.Unix )
                processes = Process.GetProcesses().Where(p => RunsExe(p.Id, processName + ".exe")).ToArray();

            // The current process is always in this list, so a count above one means another copy
            // is running.
            if ( processes.Length > 1 )
            {
                return true;
            }

            return false;
        }

        private static bool RunsExe(int pid, string exeName)
        {
            try
            {
                // The runtime first, so a shell or xvfb-run that names the exe is not counted.
                var args = File.ReadAllText($"/proc/{pid}/cmdline").Split('\0');
                return Path.GetFileName(args[0]).StartsWith("mono") && args.Skip(1).Any(arg => Path.GetFileName(arg) == exeName);
            }
            catch ( Exception )
            {
                // The process has ended since it was listed.
                return false;
            }
        }

    }
}
