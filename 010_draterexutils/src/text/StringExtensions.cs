using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace draterex.utils.text {
    public static class StringExtensions {

        public static bool HasValue(this string s) {
            return !string.IsNullOrWhiteSpace(s);
        }

        public static bool IsEmpty(this string s) {
            return !s.HasValue();
        }

        /// <summary>
        /// Replaces each %NAME% with the process environment variable of that name, matched
        /// whatever its case (as on Windows); unknown names stay as written. Null gives null.
        /// </summary>
        public static string ExpandVars(this string s) {
            if (s == null) return null;
            var vars = Environment.GetEnvironmentVariables();
            return Regex.Replace(s, "%([^%]+)%", m => {
                foreach (DictionaryEntry v in vars)
                    if (string.Equals((string)v.Key, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                        return (string)v.Value;
                return m.Value;
            });
        }
    }
}
