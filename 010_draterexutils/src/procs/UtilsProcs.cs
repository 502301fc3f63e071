using System;
using System.Diagnostics;

namespace draterex.utils.procs {
    public static class UtilsProcs {

        /// <summary>
        /// Opens a file or URL with the program the desktop uses for it, or starts a program.
        /// Mono on Linux would execute a data file instead of opening it, so files and URLs go
        /// to the desktop's opener (xdg-open) there.
        /// </summary>
        public static void StartShellExecute(string pathOrUrl) {
            if (Environment.OSVersion.Platform == PlatformID.Unix && !pathOrUrl.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)) {
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + pathOrUrl + "\"") { UseShellExecute = false });
            } else {
                Process.Start(new ProcessStartInfo(pathOrUrl) { UseShellExecute = true });
            }
        }
    }
}
