/*
 * Reads and writes values under HKEY_CURRENT_USER. GetValue and SetValue take a full key path that
 * includes the hive name, as Registry.GetValue expects. GetSubKeys and GetKeyValues instead build
 * a path relative to the current user from the calling assembly, and read one level below it into
 * dictionaries.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Win32;
using draterex.utils.dynamic;

namespace draterex.core.services.reg
{
    public static partial class Reg
    {
        public static readonly string RegHive = "HKEY_CURRENT_USER";

        public static T GetValue<T>(string keyPath, string valueName, T defVal = default(T))
        {
            // A missing key makes Registry.GetValue return null and a missing value returns
            // defVal, so both cases end with defVal. A stored value of another type makes the cast
            // throw, for example a DWORD read as string.
            object value = Registry.GetValue(keyPath, valueName, defVal);
            if (value != null)
            {
                return (T)value;
            }
            return defVal;
        }

        public static void SetValue<T>(string keyPath, string valueName, T value)
        {
            // Creates the key if it does not exist. The registry kind follows the value's runtime
            // type, so an int is stored as a DWORD and a string as REG_SZ.
            Registry.SetValue(keyPath, valueName, value);
        }

        private static Dictionary<string, object> ReadValues(string keyPath)
        {
            var values = new Dictionary<string, object>();
            // A key missing under the current user gives back an empty dictionary.
            using (var key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    var names = key.GetValueNames();
                    foreach (var name in names)
                    {
                        var value = key.GetValue(name);
                        values.Add(name, value);
                    }
                    key.Close();
                }
            }
            return values;
        }

        public static Dictionary<string, Dictionary<string, object>> GetSubKeys()
        {
            // GetCallingAssembly returns the assembly of the method that called GetSubKeys, so the
            // path that is read depends on the caller.
            var assembly = Assembly.GetCallingAssembly();
            var keyPath = GetAssemblyKeyPath(assembly);

            var keyValuePairs = new Dictionary<string, Dictionary<string, object>>();
            using (var key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    var subKeyNames = key.GetSubKeyNames();
                    foreach (var subkeyname in subKeyNames)
                    {
                        // Each subkey is opened separately, which gives a map from subkey name to
                        // its own value map. Subkeys nested deeper are not read.
                        var values = ReadValues(keyPath + '\\' + subkeyname);
                        keyValuePairs.Add(subkeyname, values);
                    }
                    key.Close();
                }
            }
            return keyValuePairs;
        }

        public static Dictionary<string, object> GetKeyValues()
        {
            // The key path comes from GetAssemblyName of the caller's assembly and is opened
            // relative to HKEY_CURRENT_USER.
            var keyPath = Assembly.GetCallingAssembly().GetAssemblyName();
            return ReadValues(keyPath);
        }
    }
}
