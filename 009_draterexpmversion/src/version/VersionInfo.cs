/*
 * Published version number and the URL its installer is fetched from.
 */
using System;

namespace draterex.pm.version.version
{
    public class VersionInfo
    {
        public Version Version { get; set; }
        public string UrlInstall { get; set; }
    }
}
