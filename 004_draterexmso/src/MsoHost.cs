/*
 * Keeps host-wide settings in static properties. SetHostKey reads one segment of a factory type
 * name and sets Host and HostShort together from it. The version and ribbon names are plain
 * settable values that nothing here derives.
 */
using System;
using draterex.infra.constants;

namespace draterex.mso {
    public static class MsoHost {
        public static void SetHostKey(string factoryTypeName) {
            // Takes the fourth dot-separated segment, so "a.b.c.Word.X" yields "Word". A name with
            // fewer than four segments throws IndexOutOfRangeException before the switch is
            // reached.
            string hostKey = factoryTypeName.Split('.')[3];
            switch (hostKey) {
              case "Excel":
                Host = EnumHost.Excel;
                HostShort = EnumHostShort.Xl;
                break;
              // This segment value maps to PowerPoint. Any segment not listed throws, and Host and
              // HostShort keep their earlier values.
              case "FactoryAppLevelImpl":
                Host = EnumHost.PowerPoint;
                HostShort = EnumHostShort.Pp;
                break;
              case "Word":
                Host = EnumHost.Word;
                HostShort = EnumHostShort.Wd;
                break;
              default: throw new Exception("unknown host key: " + hostKey); }
        }
        public static Version HostVersion { get; set; }

        /// <summary>
        /// Stays Undefined until SetHostKey succeeds.
        /// </summary>
        public static EnumHostShort HostShort {
            get;
            private set;
        } = EnumHostShort.Undefined;

        /// <summary>
        /// Stays Undefined until SetHostKey succeeds.
        /// </summary>
        public static EnumHost Host {
            get;
            private set;
        } = EnumHost.Undefined;

        public static string RibbonName { get; set; } = "LandeRa";
        public static string RibbonNameShort { get; set; } = "LandeRa";
    }
}
