/*
 * Extension methods on Excel workbooks and sheets that find, check, count and delete defined
 * names. CleanNames turns on the wait cursor, deletes names whose RefersTo text holds an error or
 * other suspect marker, and returns the new count of visible names. IsSysName keeps built-in and
 * filter names out of the delete passes. The lookup helpers go through NameIsValid, and the
 * GetName overloads delete any name that fails that check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;
using draterex.infra.services.Message;
using draterex.mso.xl;
using draterex.utils.input;


namespace draterex.mso.xl.extensions
{
    public static class BookNamesExtensions
    {
        public static int CleanNames(this Workbook book, int maxNamesCount = 300)
        {
            int visibleNamesCount = book.CountVisibleNames(errorCount: 1000);

            // The cursor is reset in finally, so it is turned off even if the cleanup throws.
            UtilsInput.WaitCursor = true;
            try
            {
                book.CleanErrorNames();
                // The count is taken again after deletion; this value is the result.
                visibleNamesCount = book.CountVisibleNames(errorCount: 1000);
            }
            finally
            {
                UtilsInput.WaitCursor = false;
            }

            return visibleNamesCount;
        }


        /// <summary>
        /// Any failure while listing names returns errorCount instead of a real count, so with the
        /// default a broken Names collection reads as 1000 names.
        /// </summary>
        public static int CountVisibleNames(this Workbook book, int errorCount = 1000)
        {
            int result;
            try
            {
                var visibleNames = book.Names.Cast<Name>().Where(name => name.Visible);
                result = visibleNames.Count();
            }
            catch (System.Exception e)
            {
                Log.Error(e);
                result = errorCount;
            }

            return result;
        }


        /// <summary>
        /// Deletes each non-system name whose RefersTo text contains "#", "[", "{" or ",". Names
        /// whose Delete call fails are gathered and shown in one warning, not rethrown.
        /// </summary>
        private static void CleanErrorNames(this Workbook book)
        {
            /*
                Refers to a    	Possible causes	How to fix it
                -------------  ---------------  -------------
                #REF!	Cells, rows, or columns were deleted or pasted over. 	
                #DIV/0!	A formula or function contains a reference that refers to blank cells 
                        or a number divisor reference that refers to cells that contain a value 
                        of zero (0) or are blank. 
                #NAME?	A defined name that no longer exists in the workbook was used in a formula.	
                #NULL!	A space, instead of a comma, was used as the reference operator in a formula. 
                        Or when using the union operator (,) with multiple ranges in a formula, one 
                        of the ranges do not intersect. 
            */

            var namesSearchStrings = new[] { "#", "[", "{", "," };
            var invalidNames = new List<string>();

            // Alerts are off so that Excel dialogs do not stop the loop; finally turns them back
            // on even after an error.
            book.Application.DisplayAlerts = false;
            try
            {
                foreach (Name nme in book.Names)
                {
                        if (IsSysName(nme.Name))
                        continue;

                    // The loop breaks after the first marker that matches, so each name gets at
                    // most one delete attempt and is listed at most once.
                    for (int i = 0; i <= namesSearchStrings.Length - 1; i++)
                    {
                        if (nme.RefersTo.ToString().Contains(namesSearchStrings[i]))
                        {
                            try
                            {
                                nme.Delete();
                            }
                            catch (System.Exception)
                            {
                                // Only a failed Delete is caught here; any other error reaches the
                                // outer catch, which logs it and ends the loop for the names left.
                                invalidNames.Add(nme.Name);
                            }
                            break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Log.Error(e);
            }
            finally
            {
                book.Application.DisplayAlerts = true;
            }

            if (invalidNames.Any())
            {
                // Names are joined with ";", so failures on A and B show as "A;B".
                Msg.Warning("The following names are invalid and were not deleted due to an Excel error:\r\n" + String.Join(";", invalidNames));
            }
        }


        /// <summary>
        /// Deletes each non-system name whose text is not found in the formulas of any cell on any
        /// worksheet, then reports the deleted names or says none were found.
        /// </summary>
        private static void CleanUnusedNames(this Workbook book)
        {

            var tmpNames = "";
            foreach (Name nme in book.Names)
            {
                if (IsSysName(nme.Name))
                    continue;

                try
                {
                    // Find searches the cells of every worksheet in the book; the first hit is kept.
                    Range vRange = book.Worksheets.Cast<Worksheet>().Select(ws => ws.Cells
                        .Find(nme.Name, Type.Missing,
                        XlFindLookIn.xlFormulas, XlLookAt.xlPart,
                        XlSearchOrder.xlByRows, XlSearchDirection.xlNext,
                        false, Type.Missing, false)).FirstOrDefault(r => r != null);

                    if (vRange == null)
                    {
                        tmpNames = tmpNames + nme.Name + "\n";
                        nme.Delete();
                    }
                }
                catch (System.Exception e)
                {
                    Log.Error(e);
                    // Any error is logged and rethrown, so the names after it are not checked and
                    // no summary message is shown.
                    throw;
                }
            }

            if (tmpNames == "")
            {
                Msg.Info("No unused names found in the workbook");
            }
            else
            {
                Msg.Info("Names Deleted:\n" + tmpNames);
            }
        }


        /// <summary>
        /// Substring test, not an exact match: "Sheet1!Print_Area" is a system name because it
        /// contains "Print_Area".
        /// </summary>
        private static bool IsSysName(string sName)
        {
            List<string> vList = new List<string>() {
                        "_FilterDatabase",
                        "Print_Area",
                        "Print_Titles",
                        ".wvu.",
                        "wrn.",
                        "!Criteria",
                        "xlfn.",
                        "LastRange"
                    };

            return vList.Any(s => sName.Contains(s));
        }


        /// <summary>
        /// Returns the workbook name only when NameIsValid passes. A name that exists but fails the
        /// check is deleted and null is returned. This getter can therefore change the workbook.
        /// Lookup errors such as a missing name also give null.
        /// </summary>
        public static Name GetName(this Workbook book, string name)
        {
            // wraps
            Name nme = null;
            try
            {

                var first = book.Names.Item(name, Type.Missing, Type.Missing);
                if (!first.NameIsValid())
                {
                    first.Delete();
                }
                else
                {
                    nme = first;
                }
            }
            catch
            {
                // don't mind exception
            }

            return nme;
        }


        /// <summary>
        /// Same as the workbook overload, but it looks in the sheet's Names collection.
        /// </summary>
        public static Name GetName(this Worksheet sheet, string name)
        {
            // wraps
            Name nme = null;
            try
            {

                var first = sheet.Names.Item(name, Type.Missing, Type.Missing);
                if (!first.NameIsValid())
                {
                    first.Delete();
                }
                else
                {
                    nme = first;
                }
            }
            catch
            {
                // don't mind exception
            }

            return nme;
        }


        public static bool NameExists(this Workbook book, string rngName)
        {
            bool nameExists = false;
            try
            {
                // True only when the lookup succeeds and the found name is not empty; a missing
                // name throws inside Item and leaves the result false.
                nameExists = book.Names.Item(rngName, Type.Missing, Type.Missing).Name.Length > 0;
            }
            catch
            {
                // don't mind exception
            }
            return nameExists;
        }


        /// <summary>
        /// Unlike GetName, a name that fails the check is kept; the method only returns false.
        /// </summary>
        public static bool NameExistsAndTested(this Workbook book, string TheName)
        {
            bool vBool = false;
            try
            {
                Name vN = book.Names.Item(TheName, Type.Missing, Type.Missing);
                vBool = vN.NameIsValid();
            }
            catch (Exception)
            {
                //Ignore Error
            }
            return vBool;
        }


        /// <summary>
        /// A name is valid when its RefersTo text has no "#" and contains "!$". "=Sheet1!$A$1"
        /// passes. "=Sheet1!#REF!" fails. "=10" also fails because it is not a sheet reference. Any
        /// exception gives false.
        /// </summary>
        public static bool NameIsValid(this Name name)
        {
            bool nameIsValid = false;
            try
            {
                if (name.Name.Length > 0)
                {
                    dynamic refers = name.RefersTo;
                    string refersStr = refers.ToString();

                    if (!refersStr.Contains("#") && refersStr.Contains("!$"))
                    {
                        nameIsValid = true;
                    }
                }
            }
            catch
            {
                // don't mind exception
            }

            return nameIsValid;
        }
    }
}
