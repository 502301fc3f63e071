/*
 * Merges styles from another workbook file into a workbook, prunes styles that file lacks, lists
 * styles on a new sheet, and finds, swaps or re-applies the styles cells use. MergeAndCleanStyles
 * chains a merge with RemoveInvalidStyles. Both merge methods turn off screen updating and alerts,
 * and turn them back on in a finally block. The remaining methods walk each sheet's UsedRange cell
 * by cell, so cells outside it are never visited.
 */
using draterex.infra.exceptions;
using draterex.infra.services.Message;
using draterex.mso.xl.models;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace draterex.mso.xl.extensions
{
    public static class BookStylesExtensions
    {
        const string stylePrefix = ".";
        public static void MergeStyles(this Workbook targetBook, string xlStartupBookPath)
        {
            if (!File.Exists(xlStartupBookPath))
                throw new AppException("MergeStyles: Unable to locate " + xlStartupBookPath);

            if(string.IsNullOrEmpty(targetBook.Path)) targetBook.Saved = false;
            targetBook.Application.ScreenUpdating = false;
            targetBook.Application.DisplayAlerts = false;
            try
            {
                // The connector is disposed as soon as Merge returns. The finally block still
                // restores screen updating and alerts if the file cannot be opened or the merge
                // throws.
                using(var xlsHelper = new BookConnector(targetBook.Application, xlStartupBookPath))
                    targetBook.Styles.Merge(xlsHelper.Book);
            }
            catch (Exception e) { var x = e.Message; throw; }
            finally
            {
                targetBook.Application.ScreenUpdating = true;
                targetBook.Application.DisplayAlerts = true;
            }

        }
        public static void MergeAndCleanStyles(this Workbook targetBook, string xlStartupBookPath, bool hideInfo = false)
        {
            if (!File.Exists(xlStartupBookPath))
                throw new AppException("MergeAndCleanStyles: Unable to locate " + xlStartupBookPath);

            if (string.IsNullOrEmpty(targetBook.Path)) targetBook.Saved = false;

            targetBook.Application.ScreenUpdating = false;
            targetBook.Application.DisplayAlerts = false;
            try
            {
                using(var xlsHelper = new BookConnector(targetBook.Application, xlStartupBookPath))
                {
                    targetBook.Styles.Merge(xlsHelper.Book);
                    // This query is lazy and is re-run by each Contains check inside
                    // RemoveInvalidStyles. That call must therefore stay inside the using block
                    // while the connector is still alive.
                    var validStylesList = xlsHelper.Book.Styles.Cast<Style>().Select(_ => _.Name);
                    RemoveInvalidStyles(targetBook, validStylesList);
                }
                if(!hideInfo) Msg.Info("Workbook Styles have been reset");
            }
            catch (Exception e) { var x = e.Message; throw; }
            finally
            {
                targetBook.Application.ScreenUpdating = true;
                targetBook.Application.DisplayAlerts = true;
            }
        }
        /// <summary>
        /// Tests each style name against validStylesList with the default case-sensitive string
        /// match, so an empty list targets every style. A failed delete does not stop the loop; its
        /// name is recorded. One AppException is thrown at the end, with names separated by spaces:
        /// failures "Note" and "Total" give "...deleted: Note Total".
        /// </summary>
        public static void RemoveInvalidStyles(this Workbook book, IEnumerable<string> validStylesList)
        {
            List<string> failures = new List<string>();
            // A copy of the collection is walked: deleting from the live one shifts its items.
            foreach (Style s in book.Styles.Cast<Style>().ToList())
            {
                if (!validStylesList.Contains(s.Name))
                {
                    try
                    {
                        s.Locked = false;
                        s.IncludeProtection = false;
                        s.Delete();
                    }
                    catch (Exception)
                    {
                        failures.Add(s.Name);
                        continue;
                    }

                }
            }
            if (failures.Any())
                throw new AppException("the following styles have not been deleted: " + String.Join(" ", failures));
        }
        /// <summary>
        /// Matches styleName as a case-sensitive substring, so "Head" also matches cells styled
        /// "Heading 1".
        /// </summary>
        public static void FindStyleBindings(this Workbook book, string styleName, Action<Range> processor)
        {
            foreach (Worksheet ws in book.Worksheets)
                foreach (Range cell in ws.UsedRange.Cells)
                    if (cell.Style.Name.Contains(styleName))
                        processor(cell);
        }
        public static void ListStylesOnNewSheet(this Workbook oBook)
        {
            Range oSRng = null;
            var iLRow = 0;
            var tmpSheet = (Worksheet)oBook.Worksheets.Add();
            tmpSheet.Name = "Config - Styles2";
            // A blank new sheet reports A1 as its used range, so this gives 2. The first listed
            // style then lands on row 3 after the increment below.
            iLRow = tmpSheet.UsedRange.Rows.Count + 1;

            foreach (Style oStyle in oBook.Styles)
            {
                try
                {
                    oSRng = null;
                    // Looks in column A of the used area for a whole, case-insensitive match. A
                    // new row is written only when none is found; an error for one style is
                    // swallowed and listing moves on.
                    oSRng = oBook.Application.Intersect(tmpSheet.UsedRange, tmpSheet.Range["A:A"])
                        .Find(oStyle.Name, tmpSheet.Range["A1"], XlFindLookIn.xlValues, XlLookAt.xlWhole, MatchCase: false);
                    if (oSRng == null)
                    {
                        iLRow++;
                        tmpSheet.Cells[iLRow, 1].Style = oStyle.Name;
                        tmpSheet.Cells[iLRow, 1].Value2 = oStyle.NameLocal;
                        tmpSheet.Cells[iLRow, 2].Style = oStyle.Name;
                    }
                }
                catch (Exception) { }
            }
        }
        public static void ResetSelectedSheetStylesFormatting(this Workbook book)
        {
            string userMessage =
@"Proceed with care:

This routine will erase errorInfo formatting done on top of the existing cell styles.
Continue?";

            DialogResult userResult = MessageBox.Show(userMessage, "Reset Styles2 Formatting", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (userResult == DialogResult.Yes)
            {
                foreach (Worksheet sh in book.Application.ActiveWindow.SelectedSheets)
                {
                    foreach (Range cell in sh.UsedRange.Cells)
                    {
                        // Only cells that are not part of a larger merged area are reset; merged
                        // blocks keep their formatting.
                        if (cell.MergeArea.Cells.Count == 1)
                        {
                            // Assigning the cell's current style name re-applies that style. This
                            // clears direct formatting that overrides what the style defines.
                            cell.Style = ((Style)cell.Style).Name;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Entries with an empty value or an unchanged name are skipped. The others are applied one
        /// after another over every sheet, matching style names exactly. So if A→B is visited
        /// before B→C, a cell that started as A ends as C.
        /// </summary>
        public static void ReplaceStyles(this Workbook oBook, Dictionary<string, string> replacementMap)
        {
            foreach (KeyValuePair<string, string> kv in replacementMap)
            {
                var oldName = kv.Key;
                var newName = kv.Value;

                if (!string.IsNullOrEmpty(newName) && newName != oldName)
                {
                    foreach (Worksheet sh in oBook.Worksheets)
                    {
                        foreach (Range cell in sh.UsedRange.Cells)
                        {
                            if (((Style)cell.Style).Name == oldName)
                            {
                                oBook.Application.Goto(cell);
                                cell.Style = newName;
                            }
                        }
                    }
                }

            }
        }
    }
}
