/*
 * Converts strings and arbitrary objects into numbers, booleans, dates, GUIDs, versions and byte
 * arrays without letting parse failures escape, returning a fallback value instead. Most methods
 * wrap a framework TryParse and choose between the parsed value and the default. The object
 * overload of TryInt and the Base64 decoder catch conversion exceptions instead. Truncate is a
 * separate numeric helper that cuts digits rather than rounding them.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using draterex.utils.text;

namespace draterex.utils.data
{
    public static class TryExtensions
    {
        /// <summary>
        /// Integers are tried first, so "1" or "5" give true and "0" or "-3" give false. Only
        /// non-numeric text falls through to "true"/"false" parsing, and anything else returns
        /// defValue.
        /// </summary>
        public static bool TryBool(this string s, bool defValue = false)
        {
            int intValue;
            if (int.TryParse(s, out intValue)) return intValue > 0;
            else
            {
                bool boolValue;
                return Boolean.TryParse(s, out boolValue) ? boolValue : defValue;
            }
        }
        public static int TryInt(this string s, int defValue = 0)
        {
            int result;
            return Int32.TryParse(s, out result) ? result : defValue;
        }
        /// <summary>
        /// Convert.ToInt32 rounds fractional numbers to the nearest even integer at .5 rather than
        /// truncating, and turns a null reference into 0 rather than defValue. Each failure is only
        /// written to debug output, after which the default is returned.
        /// </summary>
        public static int TryInt(this object value, int defValue = 0)
        {
            int result = defValue;

            try
            {
                result = Convert.ToInt32(value);
            }
            catch (OverflowException)
            {
                Debug.WriteLine(
                    "The {0} value {1} is outside the range of the Int32 type.",
                    value.GetType().Name, value);
            }
            catch (FormatException)
            {
                Debug.WriteLine("The {0} value {1} is not in a recognizable format.",
                    value.GetType().Name, value);
            }
            catch (InvalidCastException)
            {
                Debug.WriteLine("No conversion to an Int32 exists for the {0} value {1}.",
                    value.GetType().Name, value);
            }

            return result;
        }
        public static long TryLong(this string s, long defValue = 0)
        {
            long result;
            return Int64.TryParse(s, out result) ? result : defValue;
        }
        public static Int32? TryIntNullable(this string s, int? defValue = null)
        {
            int result;
            return Int32.TryParse(s, out result) ? result : defValue;
        }
        /// <summary>
        /// Uses current-culture rules, so "1,5" reads as 1.5 under a comma-decimal culture.
        /// NumberStyles.Float allows a sign and an exponent but no thousands separators, so "1,000"
        /// under a dot-decimal culture fails and returns defValue.
        /// </summary>
        public static double TryDouble(this string s, double defValue = 0)
        {
            double result;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out result) ? result : defValue;
        }
        public static float TrySingle(this string s, float defValue = 0)
        {
            float result;
            return float.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out result) ? result : defValue;
        }
        public static short TryShort(this string s, short defValue = 0)
        {
            short result;
            return short.TryParse(s, out result) ? result : defValue;
        }

        /// <summary>
        /// Without an explicit culture the text is read with the fixed "ru-ru" culture, not the
        /// current one, so day.month.year order is expected.
        /// </summary>
        public static DateTime? TryDateTimeNullable(this string s, DateTime? defaultValue = null, CultureInfo culture = null)
        {
            if (culture == null) culture = new CultureInfo("ru-ru");
            DateTime result;
            return DateTime.TryParse(s, culture, DateTimeStyles.None, out result) ? (DateTime?) result : defaultValue;
        }
        public static Guid? TryGuid(this string s, Guid? defValue = null)
        {
            Guid result;
            return Guid.TryParse(s, out result) ? (Guid?) result : defValue;
        }
        /// <summary>
        /// Any rejected input returns version 0.0.0. Because that is built from three components,
        /// its Build is 0 and its Revision is -1.
        /// </summary>
        public static Version TryVersion(this string versionString)
        {
            Version version;
            if (versionString.HasValue() && Version.TryParse(versionString, out version))
            {
                return version;
            }
            else
                return new Version("0.0.0");
        }
        /// <summary>
        /// Any exception, such as null input or a bad length or padding, returns defValue, so a
        /// caller cannot tell a failed decode from a supplied default.
        /// </summary>
        public static byte[] TryFromBase64String(this string s, byte[] defValue = null)
        {
            byte[] result = defValue;
            try
            {
                result = Convert.FromBase64String(s);
            }
            catch (Exception) {}
            return result;
        }

        /// <summary>
        /// Multiplies by 10^digits, drops the fraction toward zero, then divides back. For example,
        /// 3.14159f with digits 2 goes 314.159 → 314 → 3.14, and -2.567 becomes -2.56. The double
        /// result is narrowed to float at the end, so tiny representation differences can remain.
        /// </summary>
        public static float Truncate(this float value, int digits)
        {
            var mult = Math.Pow(10.0, digits);
            var result = Math.Truncate(mult*value)/mult;
            return (float) result;
        }
    }
}
