/*
 * Holds a ribbon name constant and the EnumHost values, with Undefined as zero.
 */
namespace draterex.infra.constants
{
	public static class ConstStrings
	{
		public const string RIBBON_NAME = "LandeRa";
	}

	public enum EnumHost
	{
		Undefined = 0,
		Shared = 1,
		Excel = 2,
		Word = 3,
		PowerPoint = 4,
	}
}
