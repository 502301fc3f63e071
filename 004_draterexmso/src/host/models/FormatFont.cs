/*
 * Captures font name, size, color, bold and italic from a text range at construction, together
 * with a background color the caller supplies.
 */
using Microsoft.Office.Core;

namespace draterex.mso.host.models
{
	public class FormatFont
	{
		public string FontName { get; set; }
		public float FontSize { get; set; }
		public ColorFormat FontColor { get; set; } 
		public MsoTriState FontBold { get; set; }
		public MsoTriState FontItalic { get; set; }
		public FormatColor FontBgn { get; set; }

		public FormatFont(TextRange2 range, FormatColor fillColor)
		{
			FontName = range.Font.Name;
			FontSize = range.Font.Size;
			// Stores the ColorFormat object itself, not a FormatColor snapshot like FontBgn.
			FontColor = range.Font.Fill.ForeColor;
			FontBold = range.Font.Bold;
			FontItalic = range.Font.Italic;
			FontBgn = fillColor;
		}
	}
}
