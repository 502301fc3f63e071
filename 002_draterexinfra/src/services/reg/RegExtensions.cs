/*
 * Wraps registry reads and writes as extension methods on RegistryKey. Reads never throw: a
 * missing value, a value of another type or a null key gives the caller's default, and any
 * exception is logged first. Deleting ignores every failure. Writes log the exception and then
 * rethrow it.
 */
using Microsoft.Win32;
using System;
using draterex.infra.services.logging;

namespace draterex.utils.reg
{
    public static class RegExtensions
    {
        public static string GetValueString(this RegistryKey key, string valueName, string valueDefault = null)
        {
            try
            {
                // Passing the default into GetValue means a missing value comes back as the
                // default itself. The check below also covers a value that is stored as null.
                var result = key.GetValue(valueName, valueDefault);
                if (result == null)
                    return valueDefault;
                // A value of another kind, such as a DWORD, makes this cast throw. The catch below
                // turns that into the default.
                return (string)result;
            }
            catch (Exception e)
            {
                Log.Error(e, false);
                return valueDefault;
            }
        }

        public static int GetValueInt(this RegistryKey key, string valueName, int valueDefault = -1)
        {
            try
            {
                // The int default is boxed here, so a missing value unboxes cleanly to the
                // default. A QWORD value is a boxed long, so the int unboxing below throws and
                // ends up as the default.
                var result = key.GetValue(valueName, valueDefault);
                if (result == null)
                    return valueDefault;
                return (int)result;
            }
            catch (Exception e)
            {
                Log.Error(e, false);
                return valueDefault;
            }
        }

        public static void DelVal(this RegistryKey key, string valueName)
        {
            try
            {
                // DeleteValue with no flag throws when the value is missing. The empty catch makes
                // deleting an absent value do nothing.
                key.DeleteValue(valueName);
            }
            catch
            {
                //ignore
            }
        }

        public static void SetValueOrThrow(this RegistryKey key, string valueName, string value)
        {
            try
            {
                key.SetValue(valueName, value, RegistryValueKind.String);
            }
            catch (Exception e)
            {
                Log.Error(e, false);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
        
        public static void SetValueOrThrow(this RegistryKey key, string valueName, int value)
        {
            try
            {
                key.SetValue(valueName, value, RegistryValueKind.DWord);
            }
            catch (Exception e)
            {
                Log.Error(e, false);
                throw;
            }
        }

        public static void SetValueOrThrow(this RegistryKey key, string valueName, long value)
        {
            try
            {
                key.SetValue(valueName, value, RegistryValueKind.QWord);
            }
            catch (Exception e)
            {
                Log.Error(e, false);
                throw;
            }
        }

        public static void SetValueOrThrow(this RegistryKey key, string valueName, string[] value)
        {
            try
            {
                // No kind is given here, so the string array is stored by the value kind the
                // registry API infers for it.
                key.SetValue(valueName, value);
            }
            catch (Exception e)
            {
                Log.Error(e, false);
                throw;
            }
        }
    }
}
