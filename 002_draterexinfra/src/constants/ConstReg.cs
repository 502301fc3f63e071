/*
 * Holds one registry subkey path; callers choose the hive it is opened under.
 */
namespace draterex.infra.constants
{
	public static class ConstReg
	{
		public const string KEY_APP = @"SOFTWARE\LandeRa2";
	}
}
