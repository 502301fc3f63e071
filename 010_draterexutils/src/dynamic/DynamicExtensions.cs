using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using draterex.utils.text;

namespace draterex.utils.dynamic {
    /// <summary>
    /// Reflection helpers for attributes, descriptions and copying properties.
    /// </summary>
    public static class DynamicExtensions {

        public static T GetAttribute<T>(this ICustomAttributeProvider source) where T : Attribute {
            // SingleOrDefault throws if the member carries more than one attribute of type T,
            // counting inherited ones.
            return (source.GetCustomAttributes(typeof(T), true)).SingleOrDefault() as T;
        }

        public static string GetDescription(this MemberInfo source) {
            string description = source.Name;
            var attribute = source.GetAttribute<DescriptionAttribute>();
            // Falls back to the member name when there is no description attribute or its text has
            // no value.
            if (attribute != null && attribute.Description.HasValue()) description = attribute.Description;
            return description;
        }

        public static TypeCode GetTypeCode(Type type) {
            return Type.GetTypeCode(type);
        }

        
        public static bool IsOverride(this MethodInfo methodInfo) {
            // Compared by declaring type: a MethodInfo reflected through a derived type is another
            // object than its base definition even when it overrides nothing.
            return methodInfo.GetBaseDefinition().DeclaringType != methodInfo.DeclaringType;
        }

        public static MethodInfo GetCallback(this Type type, string methodName) {
            // Finds only a non-public instance method that takes no parameters; returns null if
            // there is none.
            return type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new Type[0],
                null);
        }

        /// <summary>
        /// Copies readable, non-indexed public properties onto writable target properties with the
        /// same name, and returns the target.
        /// </summary>
        public static T ExtendWith<S, T>(this T target, S source, params string[] excludedSourceProperties) {
            Type sourceType = source.GetType();
            Type targetType = target.GetType();

            foreach (PropertyInfo sourceProperty in sourceType.GetProperties()) {

                // Properties whose names start with an underscore are never copied.
                bool allowedProperty = sourceProperty.CanRead && sourceProperty.GetIndexParameters().Length == 0 && !sourceProperty.Name.StartsWith("_");

                if (allowedProperty) {
                    PropertyInfo targetProperty = targetType.GetProperty(sourceProperty.Name);
                    if (targetProperty != null && targetProperty.CanWrite) {
                        object valueToSet = sourceProperty.GetValue(source, null);
                        // An int id property (its name ends in "Id") is copied only when it is
                        // positive, so zero or negative ids never overwrite the target, and the
                        // exclusion list is not checked for it.
                        if (sourceProperty.Name.EndsWith("Id") && valueToSet is int) {
                            int idV = (int)valueToSet;
                            if (idV > 0)
                                targetProperty.SetValue(target, valueToSet, null);
                        }                        
                        else {
                            if (!excludedSourceProperties.Contains(sourceProperty.Name)) {
                                targetProperty.SetValue(target, valueToSet, null);
                            }
                        }
                    }
                }
            }
            return target;
        }

    }
}
