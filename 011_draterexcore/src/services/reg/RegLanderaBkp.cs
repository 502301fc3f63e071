/*
 * Reads registry values under HKEY_CURRENT_USER from a key path taken from the calling assembly.
 * GetKeyValues returns the values of that key itself. GetSubKeys returns a dictionary of values
 * for each direct subkey, built with ReadValues. Subkeys below the first level are not read.
 */
using draterex.utils.dynamic;
using System.Collections.Generic;
using System.Reflection;

namespace draterex.core.services.reg
{
    static partial class RegLanderaBkp
    {
        /// <summary>
        /// Function to read all values under the key named after the calling Assembly
        /// </summary>
        /// <returns>Returns a Dictionary of value names and their values</returns>
        public static Dictionary<string, object> GetKeyValues()
        {
            // GetCallingAssembly is the assembly of the method that called GetKeyValues, so the
            // key read depends on the caller.
            string keyPath = Assembly.GetCallingAssembly().GetAssemblyName();
            return ReadValues(keyPath);
        }

        private static Dictionary<string, object> ReadValues(string keyPath)
        {
            Dictionary<string, object> myResults = new Dictionary<string, object>();
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
            {
                // A missing key gives an empty dictionary rather than null.
                if (key != null)
                {
                    var valueNames = key.GetValueNames();
                    foreach (var valueName in valueNames)
                    {
                        // GetValue returns each value as stored, e.g. an int for a DWORD or a
                        // string[] for a MultiString.
                        var value = key.GetValue(valueName);
                        myResults.Add(valueName, value);
                    }
                    key.Close();
                }
            }
            return myResults;
        }

        public static Dictionary<string, Dictionary<string, object>> GetSubKeys()
        {
            string keyPath = GetAssemblyKeyPath(Assembly.GetCallingAssembly());

            Dictionary<string, Dictionary<string, object>> myResults = new Dictionary<string, Dictionary<string, object>>();
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    var skNames = key.GetSubKeyNames();
                    foreach (var skName in skNames)
                    {
                        // Example: path P with subkeys a and b gives entries a and b holding the
                        // values of P\a and P\b.
                        var skPath = keyPath + @"\" + skName;
                        myResults.Add(skName, ReadValues(skPath));
                    }
                    key.Close();
                }
            }
            return myResults;
        }
    }
}
