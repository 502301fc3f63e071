using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using draterex.infra.exceptions;

namespace draterex.mso.pp.extensions
{
	public static class AppExtensions
	{
		public static bool HasPresentations(this Application app)
		{
			return app.Presentations.Count > 0;
		}

		/// <summary>
		/// ppSelectionShapes or ppSelectionText
		/// </summary>
		/// <param name="app"></param>
		/// <returns></returns>
		public static bool IsShapeSelection(this Application app)
		{
			var rightTypes = new[] { PpSelectionType.ppSelectionShapes, PpSelectionType.ppSelectionText };
			var actualType = app.GetSelectionType();
			return rightTypes.Contains(actualType);
		}

		public static bool IsShapeMultipleSelection(this Application app)
		{
			// True only for two or more shapes; text selection does not count here.
			return app.GetSelectionType() == PpSelectionType.ppSelectionShapes
				&& app.GetShapesSelection().Count > 1
				;
		}

		public static bool IsShapeSingleSelection(this Application app)
		{
			// Text selection counts here as well, so a single shape in text editing also matches.
			return app.IsShapeSelection() && app.GetShapesSelection()?.Count == 1;
		}

		public static Selection GetSelection(this Application app, bool throwIfNull = false)
		{
			// ActiveWindow throws when no window is open, which becomes null or a warning.
			try
			{
				// app.Windows.Selection; is the same
				return app.ActiveWindow.Selection;
			}
			catch (Exception ex)
			{
				if (throwIfNull)
				{
					throw new AppExceptionWarning("Nothing selected");
				}
				return null;
			}
		}

		public static PpSelectionType GetSelectionType(this Application host)
		{
			// GetSelection is called twice, so each call asks the host again.
			return host.GetSelection() == null ? PpSelectionType.ppSelectionNone : host.GetSelection().Type;
		}

		public static Slide GetSlideActive(this Application app, bool throwIfNull = true)
		{
			return app.GetPresentationActive(throwIfNull).GetSlideActive(throwIfNull);
		}

		/// <summary>
		/// Returns the PAGE if any
		/// </summary>
		/// <param name="app"></param>
		/// /// <param name="throwIfNull"></param>
		/// <returns></returns>
		public static SlideRange GetSlideRangeSelected(this Application app, bool throwIfNull = false)
		{
			SlideRange ranges = null;

			// In master views no range is built, so the result is null.
			if (app.GetViewTypePane().IsNormalViewType())
			{
				var selType = app.GetSelectionType();
				if (selType == PpSelectionType.ppSelectionSlides)
				{
					ranges = app.GetSelection().SlideRange;
				}
				else
				{
					// retrieves the current slide if possible
					var presActive = app.GetPresentationActive();
					// An empty presentation gives no range.
					if (presActive.Slides.Count > 0)
					{
						var slideActive = presActive.GetSlideActive(false);
						if(slideActive != null)
						{
							// A one-slide range holding only the active slide, built from its
							// index.
							ranges = app.GetPresentationActive(throwIfNull).Slides.Range(new int[] { slideActive.SlideIndex });
						}
						else
						{
							ranges = null;
						}
					}
					else
					{
						ranges = null;
					}
					
				}
			}

			// Non-short-circuit & is used; both sides are cheap booleans, so the result matches
			// &&.
			if (ranges == null & throwIfNull) throw new AppExceptionWarning("Please select slides first.");
			return ranges;
		}

		/// <summary>
		/// Returns the selected slides (one or more)
		/// </summary>
		/// <param name="app"></param>
		/// /// <param name="throwIfNull"></param>
		/// <returns></returns>
		public static Slide[] GetSlidesSelected(this Application app, bool throwIfNull = false)
		{
			// Never returns null; an empty array stands for nothing selected.
			return app.GetSlideRangeSelected(throwIfNull)?.Cast<Slide>().ToArray() ?? Enumerable.Empty<Slide>().ToArray() ;
		}

		public static ShapeRange GetShapesSelection(this Application app, bool throwIfNull = true)
		{
			ShapeRange ranges = null;
			var sel = app.GetSelection(throwIfNull);
			if(sel != null)
			{

				// Only selection types ranked above slides in the enum give a shape range.
				if (sel.Type > PpSelectionType.ppSelectionSlides)
				{
					ranges = sel.ShapeRange;
				}
			}
			if (ranges == null & throwIfNull) throw new AppExceptionWarning("Please select shapes and try again");
			return ranges;
		}

		public static Shape GetShapeActive(this Application app, bool throwIfNull = true)
		{
			Shape shape = null;
			var ranges = app.GetShapesSelection(throwIfNull);
			if (ranges != null)
			{
				if (ranges.Count == 1)
				{
					// ShapeRange items are indexed from 1.
					shape = ranges[1];
				}
			}
			// Several shapes selected also count as no active shape.
			if (shape == null & throwIfNull) throw new AppExceptionWarning("Please select a single shape and try again");
			return shape;
		}

		/// <summary>
		/// Returns shape related to text frame to a selectio. Note that selection.TextFrame2
		/// will return the frame only if there is an active text on Office "In place" editing. 
		/// If the user selects just the wrapper box (shape), it will create a default frame.
		///	This methods returns only if shape.HasTextFrame is true
		/// </summary>
		/// <param name="app"></param>
		/// <returns></returns>
		public static Shape GetShapeSelectedInner(this Application app, bool throwIfNull = true)
		{
			Shape targetShape = null;
			var parentShape = app.GetShapeActive(throwIfNull);
			// For a table, the target is the one selected cell shape instead of the table.
			if (parentShape.HasTable())
			{
				var cell = parentShape.Table.GetTableSelectedCellShapes();
				// With throwIfNull false and not exactly one cell, the result is null.
				if (cell.Count() != 1 && throwIfNull)
				{
					throw new AppExceptionWarning("Please place cursor into a text frame and try again");
				}
				else if (cell.Count() == 1)
				{
					targetShape = cell.Single();
				}
			}
			else
			{
				var seltype = app.GetSelectionType();
				switch (seltype)
				{
					case PpSelectionType.ppSelectionShapes:
						targetShape = parentShape;
						break;
					case PpSelectionType.ppSelectionText:
						// The text range's parent is the text frame and its parent is the shape.
						targetShape = app.GetSelection(throwIfNull).TextRange.Parent.Parent;
						break;
				}
			}
			return targetShape;
		}

		public static int GetLocaleUi(this Application app)
		{
			return app.LanguageSettings.LanguageID[MsoAppLanguageID.msoLanguageIDUI];
		}

		/// <summary>
		/// Raises an exception IF no press present
		/// </summary>
		/// <param name="app"></param>
		/// <param name="throwIfNull"></param>
		/// <returns></returns>
		[DebuggerStepThrough]
		public static Presentation GetPresentationActive(this Application app, bool throwIfNull = false)
		{
			try
			{
				// ActivePresentation throws when none is open, so this turns that into null or a
				// warning.
				return app.ActivePresentation;
			}
			catch (Exception)
			{
				if(throwIfNull)
				{
					throw new AppExceptionWarning("Please create or open a presentation first");
				}
				return null;
			}
		}

		public static IEnumerable<TextRange2> GetSelectedParagraphs(
			this Application app, bool @throw = true)
		{
			//selection and entire range
			if (app.GetSelectionType() != PpSelectionType.ppSelectionText) throw new AppExceptionWarning("Please place cursor in text frame and try again.");

			var selRange = app.GetSelection().TextRange2;
			TextRange2 entireRange = null;
			var shape = app.GetShapeSelectedInner(true);
			if (shape.HasTable == MsoTriState.msoTrue)
			{
				// Inside a table, the whole text comes from the selected cell, not the table
				// shape.
				entireRange = shape.Table.GetTableSelectedCellShapes().Single().TextFrame2.TextRange;
			}
			else
			{
				entireRange = app.GetShapeSelectedInner(true).TextFrame2.TextRange;
			}
			var selStartIndex = selRange.Start;

			return GetSelectedParagraphs(entireRange, selRange, selStartIndex);
		}

		public static IEnumerable<TextRange2> GetSelectedParagraphs(
			TextRange2 entireRange, TextRange2 selectedRange, int selectedRangeStartPosition)
		{
			var paragraphs = new List<TextRange2>();

			var firstSelectedPosition = entireRange.GetSelectionStartParIndex(selectedRangeStartPosition);

			// A zero start index gives an empty list.
			if (firstSelectedPosition > 0)
			{
				// The count of paragraphs in the selection; one is taken off since the count can
				// include a trailing empty paragraph.
				var countPars = selectedRange.Paragraphs[-1, -1].Count;
				if (countPars > 0) countPars--; // remove last empty par (if any) is metimes count the empty par as more one

				// Counts from the first selected paragraph, for example start 3 with 2 paragraphs
				// left gives indexes 3 to 5.
				for (int i = firstSelectedPosition; i <= firstSelectedPosition + countPars; i++)
				{
					// note that entireRange elements should be a range, not individual paragraphs
					// I have fails when getting individual paragraphs (par.LeadingWhitespace = ...)
					paragraphs.Add(entireRange.Paragraphs[i, -1]);
				}
			}
			return paragraphs;
		}

		public static CommandBar GetCommandBar(this Application app)
		{
			return app.CommandBars["Ribbon"];
		}
	}
}
