/*
 * Holds Unicode space characters of set widths, plus the no-break space, as one-character strings
 * ready to join into text.
 */
namespace draterex.mso.ui.constants
{
	public static class ConstantsChars
	{
		public const string SPACE_N = "\u2002";
		public const string SPACE_M = "\u2003";
		public const string SPACE_M13 = "\u2004";
		public const string SPACE_M14 = "\u2005";
		public const string SPACE_M16 = "\u2006";
		public const string SPACE_THIN = "\u2009";
		public const string SPACE_HAIR = "\u200A";
		public const string SPACE_NBSP = "\u00A0";
    }
}
