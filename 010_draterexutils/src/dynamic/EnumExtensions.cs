/*
 * Converts between strings, enums and collections, and looks up the text of an enum member's
 * DescriptionAttribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace draterex.utils.dynamic {
    public static class EnumExtensions {

        public static T ToEnum<T>(this string str, bool throwOnError = false) {
            // Null, empty or whitespace input returns default(T) without parsing, even when
            // throwOnError is set.
            if (string.IsNullOrWhiteSpace(str)) 
                return default(T);
            try {
                // Enum.Parse here is case-sensitive and also accepts numeric strings. A failure
                // returns default(T) unless throwOnError asks for an ArgumentException.
                return (T)Enum.Parse(typeof(T), str);
            } catch (Exception ex) {
                if (throwOnError) throw new ArgumentException($"Cannot convert string '{str}' to enum '{typeof(T).Name}'", ex);
            }
            return default(T);
        }

        public static List<T> EnumToList<T>() where T : struct, IConvertible {
            if (!typeof(T).IsEnum) {
                throw new ArgumentException("T must be an enumerated type");
            }
            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }
        public static Dictionary<string, int> EnumToDict(this Type enumType) {
            if (!enumType.IsEnum) {
                throw new ArgumentException("T must be an enumerated type");
            }
            // Keyed by member name, so members sharing a value each keep their own key.
            // Convert.ToInt32 overflows for enums with values outside the int range.
            return Enum.GetNames(enumType).ToDictionary(n => n, n => Convert.ToInt32(Enum.Parse(enumType, n)));
        }       

        public static string GetDescription(this Enum tenum) {
            string description = tenum.ToString();
            Type type = tenum.GetType();
            // A combined flags value prints as "A, B", which names no field, so fieldInfo is null
            // and the plain string is returned.
            FieldInfo fieldInfo = type.GetField(tenum.ToString());
            DescriptionAttribute attibute = fieldInfo?.GetAttribute<DescriptionAttribute>();
            if (attibute != null) description = attibute.Description;
            return description;
        }
    }
}
