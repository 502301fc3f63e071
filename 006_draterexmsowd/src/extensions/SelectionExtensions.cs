using System;
using System.Linq;

using Microsoft.Office.Core;

namespace draterex.mso.wd.extensions
{
	// Declared inside the namespace: at file level the name mso binds to the namespace draterex.mso.
	using mso = Microsoft.Office.Interop.Word;
	public static class SelectionExtensions
	{
		public static mso.Range SelectAll(this mso.Document doc)
		{
			if (doc == null) throw new Exception($"Document is null");
			var range = doc.Content;
			range.Select();
			return range;
		}

		public static void SelectSelectionParagraph(this mso.Application app)
		{
			var selection = app.Application.Selection;
			// Paragraphs is 1-based; index 1 is the first paragraph the selection touches.
			var range = selection.Paragraphs[1].Range;
			range.Select();
			// The empty paragraphs are added before and after the selected range.
			range.InsertParagraphBefore();
			range.InsertParagraphAfter();
		}

		public static void SelectSelectionLine(this mso.Application app)
		{
			var selection = app.Application.Selection;
			selection.Expand(mso.WdUnits.wdLine);
			var range = selection.Paragraphs[1];
		}

		public static void InsertAtStartOfLine(this mso.Application app)
		{
			if (app == null)
				throw new Exception($"host is null");

			var selection = app.Selection;
			// Moves the cursor to the start of the line without extending, so the text goes in at
			// the start of the line.
			selection.HomeKey(mso.WdUnits.wdLine);
			app.Selection.InsertAfter("Test");
		}

		public static void InsertAtStartOfSelection(this mso.Application app)
		{
			var selection = app.Selection;
			// An insertion point and a normal selection are handled apart; any other selection
			// type is left as it is.
			if (selection.Type == mso.WdSelectionType.wdSelectionIP)
			{
				// Insert text and a paragraph at the insertion point.
				selection.TypeText("Inserting at insertion point. ");
				selection.TypeParagraph();
			}
			else if (selection.Type == mso.WdSelectionType.wdSelectionNormal)
			{
				// Collapse the selection to the start of the selection.
				if (app.Options.ReplaceSelection)
				{
					object selAction = mso.WdCollapseDirection.wdCollapseStart;
					selection.Collapse(ref selAction);
				}

				// Insert text and a paragraph before the original selection.
				selection.TypeText("Inserting before a text block. ");
				selection.TypeParagraph();
			}
			else
			{
				// Insert could not be performed because the insertion point is not on screen.
				// First use the ScrollIntoView method.
			}
		}
	}
}
