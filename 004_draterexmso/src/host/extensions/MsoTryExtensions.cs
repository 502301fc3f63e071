/*
 * Extension methods that turn booleans and lowercase strings into Office tri-state and paragraph
 * alignment values, and tri-states back into booleans.
 */
using Microsoft.Office.Core;

namespace draterex.mso.host.extensions
{
	public static class MsoTryExtensions
	{
		public static MsoTriState ToTri(this bool value)
		{
			if (value)
				return MsoTriState.msoTrue;
			return MsoTriState.msoFalse;
		}
		/// <summary>
		/// Convert a "Microsoft.Office.Core.MsoTriState" enum to a boolean.
		/// </summary>
		/// <param name="state"></param>
		/// <returns>true if state == msoTrue or msoCTrue, otherwise false.</returns>
		public static bool ToBool(this MsoTriState state)
		{
			if (state == MsoTriState.msoTrue || state == MsoTriState.msoCTrue)
				return true;
			return false;
		}

		public static MsoTriState ToTri(this string strBool)
		{
			// Matching is exact and case-sensitive: only "true" gives msoTrue, while "True", null
			// or any other text gives msoFalse.
			if (strBool == "true")
				return MsoTriState.msoTrue;
			return MsoTriState.msoFalse;
		}

		public static MsoParagraphAlignment ToHAlignment(this string strHAlign)
		{
			switch (strHAlign)
			{
				case "left": return MsoParagraphAlignment.msoAlignLeft;
				case "right": return MsoParagraphAlignment.msoAlignRight;
				case "center": return MsoParagraphAlignment.msoAlignCenter;
				case "justify": return MsoParagraphAlignment.msoAlignJustify;
			}
			// Unknown, differently cased or null input falls through to left alignment, so
			// "Center" yields msoAlignLeft.
			return MsoParagraphAlignment.msoAlignLeft;
		}
	}
}
