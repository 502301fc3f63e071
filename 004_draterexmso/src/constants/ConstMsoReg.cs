/*
 * Registry key paths for the current user's Office settings, rebuilt on every read from the value
 * HostVersionAndRevision returns.
 */
using draterex.utils.data;

namespace draterex.mso.constants
{
	public static class ConstMsoReg
	{
		public static string REG_KEY_OFFICE
		{
			get => @"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Office\" + MsoHost.HostVersion.HostVersionAndRevision();
		}
		public static string REG_KEY_OFFICE_GENERAL
		{
			get => REG_KEY_OFFICE + @"\Common\General";
		}
	}
}
