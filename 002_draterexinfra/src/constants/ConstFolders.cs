/*
 * Folder constants: INSTALL_ROOT expands %localappdata% once at type initialisation, and
 * INSTALL_APP appends \app to that expanded path.
 */
using draterex.utils.text;

namespace draterex.infra.constants
{
	public static class ConstFolders
	{
		public static readonly string BUILD_DEBUG = @"D:\landera-2-mso\draterex.pm.server\bin\Debug";

		public static readonly string INSTALL_ROOT = @"%localappdata%\LandeRa2".ExpandVars();

		public static readonly string INSTALL_APP = INSTALL_ROOT + @"\app";

		public const string INSTALL_PACKAGES = "packages";

		public const string CDN_PACKAGES = "packages";
	}
}
