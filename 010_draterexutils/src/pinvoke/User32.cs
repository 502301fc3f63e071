using System;
using System.Runtime.InteropServices;

namespace draterex.utils.pinvoke {
    public static class User32 {

        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowByClass(string lpClassName, IntPtr zero);

        /// <summary>
        /// Returns 0 when it fails.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int LockWindowUpdate(IntPtr hWndLock);

        [DllImport("user32.dll")]
        public static extern bool UpdateWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
