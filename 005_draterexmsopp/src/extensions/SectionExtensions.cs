/*
 * Normalizes a section name: null or empty gives empty, a leading # strips every #, brackets are
 * removed and the result trimmed, e.g. "#[Intro] " becomes Intro.
 */
using System;

namespace draterex.mso.pp.extensions
{
    public static class SectionExtensions
    {
        private static string CleanSectName(String name)
        {
            if (String.IsNullOrEmpty(name))
                return string.Empty;

            if (name.StartsWith("#"))
            {
                name = name.Replace("#", "");
            }

            if (name.Contains("["))
            {
                name = name.Replace("[", "");
                name = name.Replace("]", "");
            }
            return name.Trim();
        }

    }
}
