/*
 * Tag helpers that copy a PowerPoint Tags collection into a dictionary with uppercased keys and
 * test a key for a value.
 */
using draterex.infra.exceptions;
using System;
using System.Collections.Generic;
using ppt = Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.extensions
{
    public static class TagsExtensions
    {
        /// <summary>
        /// The key is case-insensitive, but the value is a case-sensitive substring test. For
        /// example, with ROLE set to "header-main", HasTag("role", "header") is true.
        /// </summary>
        public static bool HasTag(this ppt.Tags tags, string key, string value)
        {
            var dict = tags.ToDictionary();
            key = key?.ToUpper();
            return dict.ContainsKey(key) && dict[key].Contains(value);
        }


        /// <summary>
        /// Tags are 1-based; a null or empty collection gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> ToDictionary(this ppt.Tags tags)
        {
            var dict = new Dictionary<string, string>();
            if (tags != null && tags.Count > 0)
            {
                for (int j = 1; j <= tags.Count; j++)
                {
                    dict.Add(tags.Name(j).ToUpper(), tags.Value(j));
                }
            }
            return dict;
        }
    }
}
