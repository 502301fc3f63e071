/*
 * Filters a directory's files by a set of extensions and strips the extension from a path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace draterex.utils.fs
{
    public static class FsExtensions
    {
        /// <summary>
        /// Extensions need the leading dot, because they are compared to FileInfo.Extension
        /// case-insensitively: ".PNG" matches "a.png", but "png" matches nothing. Only the top
        /// directory is enumerated, and the listing is read lazily as the result is iterated.
        /// </summary>
        public static IEnumerable<FileInfo> GetFilesByExtensions(this DirectoryInfo dirInfo, params string[] extensions)
        {
            if (extensions == null)
                throw new ArgumentNullException("extensions");
            var allowedExtensions = new HashSet<string>(extensions, StringComparer.OrdinalIgnoreCase);
            return dirInfo.EnumerateFiles().Where(f => allowedExtensions.Contains(f.Extension));
        }
        public static string GetFileNameWithoutExtension(this string path)
        {
            return System.IO.Path.GetFileNameWithoutExtension(path);
        }
    }
}
