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
            string _keyName = Assembly.GetCallingAssembly().GetAssemblyName();
            return ReadValues(_keyName);
        }

        private static Dictionary<string, object> ReadValues(string keyPath)
        {
            Dictionary<string, object> myResults = new Dictionary<string, object>();
            using (Microsoft.Win32.RegistryKey sk1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (sk1 != null)
                {
                    var valueNames = sk1.GetValueNames();
                    foreach (var valueName in valueNames)
                    {
                        var value = sk1.GetValue(valueName);
                        myResults.Add(valueName, value);
                    }
                    sk1.Close();
                }
            }
            return myResults;
        }

        public static Dictionary<string, Dictionary<string, object>> GetSubKeys()
        {
            string keyPath = GetAssemblyKeyPath(Assembly.GetCallingAssembly());

            Dictionary<string, Dictionary<string, object>> myResults = new Dictionary<string, Dictionary<string, object>>();
            using (Microsoft.Win32.RegistryKey sk1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (sk1 != null)
                {
                    var skNames = sk1.GetSubKeyNames();
                    foreach (var skName in skNames)
                    {
                        var skPath = keyPath + @"\" + skName;
                        myResults.Add(skName, ReadValues(skPath));
                    }
                    sk1.Close();
                }
            }
            return myResults;
        }
    }
}
