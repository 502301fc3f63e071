/*
 * Tracks the version of the hosting Office application and derives feature flags from it. The
 * constructor copies a version string stored in the registry into the shared MsoHost.HostVersion.
 * Init writes a supplied version to the registry but sets HostVersion only when nothing has set it
 * yet. Every version flag reads HostVersion and is false while it is null. The two delegate
 * properties report no open documents and a zero window handle until replaced.
 */
using System;
using draterex.infra.services.reg;
using draterex.mso.constants;
using draterex.utils.data;
using draterex.utils.text;
using draterex.infra.services.logging;

namespace draterex.mso.host
{
    public class HostBase
    {
        const string REG_VALUE_VERSION_HOST = "HostVersion";

        public HostBase()
        {
            var version = RegLandera.GetValueString(REG_VALUE_VERSION_HOST);
            if (version.HasValue())
            {
                MsoHost.HostVersion = version.TryVersion();
            }
        }

        public static void Init(string version)
        {
            RegLandera.SetValue(version, REG_VALUE_VERSION_HOST);
            if (MsoHost.HostVersion == null)
            {
                MsoHost.HostVersion = version.TryVersion();
            }
        }

        public static string GetTemplatesFolderName()
        {
            // The code reads the Templates value under the Office general key. When that value is
            // missing or empty, the method returns the plain folder name "Templates".
            var officeCommonTemplatesFolder = (string)Microsoft.Win32.Registry.GetValue(ConstMsoReg.REG_KEY_OFFICE_GENERAL, "Templates", null);
            if (officeCommonTemplatesFolder.HasValue())
            {
                return officeCommonTemplatesFolder;
            }
            return "Templates";
        }

        public static string GetTemplatesFolderPath(string templatesFolderName)
        {
            return ("%appdata%\\Microsoft\\" + templatesFolderName).ExpandVars();
        }

        public static bool IsOffice2013 => MsoHost.HostVersion?.Major == 15;

        public static bool RequireBackstageColumnsWidths => MsoHost.HostVersion?.Major == 15;

        public static bool HasUppercaseRibbonTabs => MsoHost.HostVersion?.Major == 15;

        /// <summary>
        /// Both the major version and the build are checked. For example, 16.0.10827 is true, while
        /// 16.0.10000 and any 15.x version are false.
        /// </summary>
        public static bool HasStartHome => MsoHost.HostVersion?.Major == 16 && MsoHost.HostVersion?.Build >= 10827;
        public static bool HasSvgIcons => MsoHost.HostVersion?.Major == 16;
        public static Func<bool> HasOpenDocs { get; set; } = () => false;
		public static Func<IntPtr> GetWindowHandle { get; set; } = () => IntPtr.Zero;
	}
}
