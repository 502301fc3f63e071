using System;
using System.Linq;
using Microsoft.Office.Core;

namespace draterex.mso.wd.extensions
{
	// Declared inside the namespace: at file level the name mso binds to the namespace draterex.mso.
	using mso = Microsoft.Office.Interop.Word;
	/// <summary>
	/// Various from https://docs.microsoft.com/en-us/dotnet/framework/interop/how-to-insert-new-text-range-preserve-formatting
	/// </summary>
	public static class RangeExtensions
	{
		public static void InsertText (this mso.Selection currentSelection)
		{
			var paras = currentSelection.Application.ActiveDocument.Content.Paragraphs;
			// Appends a new paragraph to the end of the document, not at the selection.
			var para1 = paras.Add();

			var text1 = "TEST:";
			para1.Range.Text = text1;
			para1.Range.Font.Bold = 0;
			para1.Range.Font.Size = 20;
			para1.Format.SpaceAfter = 2;

			object start = para1.Range.Start;
			// Spans from the paragraph start to the colon, so "TEST" gets bold but the colon does
			// not.
			object end = para1.Range.Start + text1.IndexOf(":");

			// Range needs ref object arguments, hence the boxed start and end.
			var bold = ((mso._Document)currentSelection.Application.ActiveDocument).Range(ref start, ref end);
			bold.Bold = 1;
			// Closes the paragraph so later text begins on a new line.
			para1.Range.InsertParagraphAfter();
		}
	}
}
