/*
 * Per-user templates folder path, built once through ExpandVars when the class is first used.
 */
using draterex.utils.text;

namespace draterex.mso.constants
{
	public static class ConstMsoFolders
	{
		public static readonly string MSFT_TEMPLATES_APPDATA = "%appdata%\\microsoft\\templates".ExpandVars();
	}

}
