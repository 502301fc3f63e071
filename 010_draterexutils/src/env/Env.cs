/*
 * Reads a per-user variable straight from the HKEY_CURRENT_USER Environment registry key instead
 * of from the process environment.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;

namespace draterex.utils.env {
    public static class Env {
        public static string GetVariable(string variable, string defaultValue = null) {
            try {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Environment", false)) {
                    if (key == null) {
                        return defaultValue;
                    }
                    // Falls back to defaultValue when the value is missing or not a string, when
                    // the key is missing, and on any registry error.
                    string s = key.GetValue(variable) as string;
                    return s ?? defaultValue;
                }
            } catch (Exception) {
                Debug.WriteLine("Error reading environment variable from registry: " + variable);
                return defaultValue;
            }
        }
    }
}
