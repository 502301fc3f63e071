/*
 * Helpers for querying and activating worksheets and checking save state on Excel workbooks.
 * Several take an @throw flag: when true a missing sheet or unsaved book raises
 * AppExceptionWarning, when false the caller gets null or false instead and, in ActivateSheet,
 * also a warning message.
 */
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.infra.services.Message;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace draterex.mso.xl.extensions
{
    public static class BookExtensions
    {
        /// <summary>
        /// Only visible worksheets are returned by default (chart sheets are not worksheets); a
        /// failure while reading them yields an empty list.
        /// </summary>
        public static IEnumerable<Worksheet> GetSheets(this Workbook book, XlSheetVisibility visibility = XlSheetVisibility.xlSheetVisible)
        {
            IEnumerable<Worksheet> sheets;
            try
            {
                // The list is made here, so errors during enumeration are caught by this block.
                sheets = book
                    .Worksheets
                    .Cast<Worksheet>()
                    .Where(sh => sh.Visible == visibility)
                    .ToList();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                sheets = Enumerable.Empty<Worksheet>();
            }

            return sheets;
        }

        public static Worksheet GetSheetActive(this Workbook book, bool @throw = true)
        {
            try
            {
                // The active sheet of this book; a chart sheet makes the cast fail.
                return (Worksheet)book.ActiveSheet;
            }
            catch (Exception)
            {
                if(@throw)
                {
                    throw new AppExceptionWarning("No active worksheets found");
                }
                return null;
            }
        }

        public static Worksheet ActivateSheet(this Workbook book, String shtName, bool @throw = true)
        {
            // Names are compared exactly, with case, against worksheets only, so a chart sheet of
            // that name is not found.
            var sh = book.Worksheets.Cast<Worksheet>().FirstOrDefault(sht => sht.Name == shtName);

            if (sh == null)
            {
                string pathNfo = "Sorry, the sheet " + shtName + " cannot be found in its original place: " + Environment.NewLine;
                pathNfo += "File path: " + book.FullName + Environment.NewLine;

                if(@throw)
                {
                    throw new AppExceptionWarning(pathNfo);
                }
                // With @throw false the warning is shown and null is returned without activating
                // anything.
                Msg.Warning(pathNfo);
            }
            else
                sh.Activate();

            return sh;
        }

        /// <summary>
        /// True only for a book never saved to disk (empty Path) that also has no unsaved changes,
        /// such as a fresh blank workbook.
        /// </summary>
        public static bool IsWorkbookNewAndSaved(this Workbook oBook)
        {
            if (String.IsNullOrEmpty(oBook.Path))
            {
                if (oBook.Saved)
                    return true;
            }

            return false;
        }

        public static bool IsWorkbookSaved(this Workbook oBook, bool @throw = true)
        {
            // if has no path, a workbook has not been saved
            if (String.IsNullOrEmpty(oBook.Path))
            {
                if (@throw)
                    throw new AppExceptionWarning("Active workbook has not been saved. Please save the workbook and try again. ");
                return false;
            }
            return true;
        }

        public static List<string> GetOpenBooksNames(this Application app)
        {
            // The active workbook's name is read first and excluded; of the rest, only books whose
            // window, looked up by the book name, is visible are kept.
            var curBookName = app.ActiveWorkbook.Name;

            return app.Workbooks.Cast<Workbook>()
                .Where(w => w.Name != curBookName)
                .Where(w => app.Windows[w.Name].Visible)
                .Select(w => w.Name)
                .ToList();
        }

        public static bool SheetExists(this Workbook book, string sheetName)
        {
            return book.Worksheets.Cast<Worksheet>().Any(s => s.Name == sheetName);
        }

        public static List<Worksheet> SheetsSelection(this Workbook book)
        {
            // Reads the selection of the application's active window, so it reflects whichever
            // book that window shows, and a selected chart sheet makes the Worksheet cast throw.
            return book.Application.ActiveWindow.SelectedSheets.Cast<Worksheet>().ToList();
        }
    }
}
