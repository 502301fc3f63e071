using System;
using draterex.utils.objects;
using Newtonsoft.Json;

namespace draterex.utils.serialization {
    public static class JsonUtils {

        /// <summary>
        /// Null or blank text, or text that is not JSON of T, gives default(T).
        /// </summary>
        public static T DeserializeJsonString<T>(this string json) {
            if (string.IsNullOrWhiteSpace(json)) return default(T);
            try {
                return JsonConvert.DeserializeObject<T>(json);
            } catch (JsonException) {
                return default(T);
            }
        }

        public static string SerializeToJson<T>(this T obj, bool indented = false) {
            return JsonConvert.SerializeObject(obj, indented ? Formatting.Indented : Formatting.None);
        }

        /// <summary>
        /// Reads an XML file into T. With throwOnError a missing or unreadable file throws; without
        /// it, gives default(T).
        /// </summary>
        public static T FromXmlPathToObject<T>(this string filePath, bool throwOnError) {
            try {
                return filePath.FromXmlPathToObject<T>();
            } catch (Exception) when (!throwOnError) {
                return default(T);
            }
        }
    }
}
