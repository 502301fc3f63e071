/*
 * Reads and writes typed values under the application's key in HKEY_CURRENT_USER, and builds or
 * opens the per-user add-in and package keys below it. The value accessors take an optional subKey
 * relative to the application key. They turn it into a full path with GetFullLanderaKeyPath and
 * call the static Registry.GetValue and SetValue, which address keys by a path that starts with
 * the hive name. The key openers work through Registry.CurrentUser instead, so their paths start
 * at ConstReg.KEY_APP.
 */
using System;
using draterex.infra.constants;
using draterex.infra.services.logging;
using Microsoft.Win32;

namespace draterex.infra.services.reg
{
    using Reg = Microsoft.Win32.Registry;

    public static class RegLandera
    {
        private const string REG_HIVE_CU = "HKEY_CURRENT_USER";

        //KEYS

        private static string GetFullLanderaKeyPath(string subKey)
        {
            var keyPath = REG_HIVE_CU + @"\" + ConstReg.KEY_APP;

            if (subKey != null)
            {
                subKey = subKey.Trim('\\');
                keyPath = keyPath + @"\" + subKey;
            }

            return keyPath;
        }

        public static string GetKeyAddinFromHive(string userId, EnumHost hostKey, string addinId)
        {
            // The path is relative to HKEY_CURRENT_USER, whereas GetKeyAddin's path is relative to
            // the application key and can serve as a subKey argument.
            return $@"{ConstReg.KEY_APP}\{userId}\addins\{hostKey}\{addinId}";
        }

        public static string GetKeyAddin(string userId, EnumHost hostKey, string addinId)
        {
            return $@"{userId}\addins\{hostKey}\{addinId}";
        }

        public static RegistryKey OpenKeyAddinsHost(string userId, EnumHost hostKey)
        {
            var path = $@"{ConstReg.KEY_APP}\{userId}\addins\{hostKey}";
            // CreateSubKey creates any missing levels and opens the key for writing; disposing the
            // returned key is up to the caller.
            return Reg.CurrentUser.CreateSubKey(path);
        }

        /// <summary>
        /// Read-only; null when the user has no add-ins for the host.
        /// </summary>
        public static RegistryKey OpenKeyAddinsFromHive(string userId, EnumHost host)
        {
            var path = $@"{ConstReg.KEY_APP}\{userId}\addins\{host}";
            return Reg.CurrentUser.OpenSubKey(path);
        }

        public static RegistryKey OpenKeyPackage(string userId, string pkgType, EnumHost keyHost, string packageId)
        {
            var path = $@"{ConstReg.KEY_APP}\{userId}\{pkgType}\{keyHost}\{packageId}";
            // Same create-or-open behaviour as OpenKeyAddinsHost, with the package type as the
            // second path level.
            return Reg.CurrentUser.CreateSubKey(path);
        }

        //GET VALUES

        public static string GetValueString(string valueName, string subKey = null, string defVal = null)
        {
            var retVal = defVal;
            string keyPath = GetFullLanderaKeyPath(subKey);
            try
            {
                // Registry.GetValue gives null when the key is missing and defVal when only the
                // value is missing; read errors are logged here too.
                var temp = Reg.GetValue(keyPath, valueName, defVal);
                if (temp != null)
                {
                    // A value of another kind, such as a DWORD, fails this cast, which is logged,
                    // and defVal is returned.
                    retVal = (string)temp;
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            return retVal;
        }

        public static int GetValueInt(string valueName, string subKey = null, int defVal = -1)
        {
            var retVal = defVal;
            string keyPath = GetFullLanderaKeyPath(subKey);
            // Only the cast below is guarded, so errors from reading the registry reach the
            // caller.
            var temp = Reg.GetValue(keyPath, valueName, defVal);
            if (temp != null)
            {
                try {
                    // A DWORD comes back as a boxed int; a QWORD or a string fails the unbox and
                    // leaves defVal.
                    retVal = (int) temp;
                }
                catch (Exception e)
                {
                    Log.Error(e);
                }
            }
            return retVal;
        }

        public static long GetValueLong(string valueName, string subKey = null, long defVal = long.MinValue)
        {
            long retVal = defVal;
            string keyPath = GetFullLanderaKeyPath(subKey);
            var temp = Reg.GetValue(keyPath, valueName, defVal);
            if (temp != null)
            {
                // Unboxing succeeds only for a QWORD or the defVal fallback; any other kind throws
                // InvalidCastException to the caller.
                retVal = (long) temp;
            }
            return retVal;
        }

        public static string[] GetValueStringArray(string valueName, string subKey = null)
        {
            string[] retVal = null;
            string keyPath = GetFullLanderaKeyPath(subKey);
            object temp = Reg.GetValue(keyPath, valueName, retVal);
            if (temp != null)
            {
                // A MultiString value comes back as string[]; a missing key or value gives null.
                retVal = (string[]) temp;
            }
            return retVal;
        }

        ///////////////////////////////////
        // SET VALUES

        public static void SetValue(string value, string valueName, string subKey = null)
        {
            string keyPath = GetFullLanderaKeyPath(subKey);
            // Registry.SetValue creates the key and any missing subkeys before writing.
            Reg.SetValue(keyPath, valueName, value, RegistryValueKind.String);
        }

        public static void SetValue(int value, string valueName, string subKey = null)
        {
            string keyPath = GetFullLanderaKeyPath(subKey);
            Reg.SetValue(keyPath, valueName, value, RegistryValueKind.DWord);
        }

        public static void SetValue(long longValue, string valueName, string subKey = null)
        {
            string keyPath = GetFullLanderaKeyPath(subKey);
            Reg.SetValue(keyPath, valueName, longValue, RegistryValueKind.QWord);
        }

        public static void SetValue(string[] strings, string valueName, string subKey = null)
        {
            string keyPath = GetFullLanderaKeyPath(subKey);
            // With no kind given, the kind comes from the value's type, so a string array is
            // stored as MultiString.
            Reg.SetValue(keyPath, valueName, strings);
        }
    }
}
