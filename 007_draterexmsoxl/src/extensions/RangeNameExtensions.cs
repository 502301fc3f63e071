using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;

namespace draterex.mso.xl.extensions
{
    /// <summary>
    /// Table names are workbook-level names starting with the table prefix, each pointing at a
    /// single-area range on one sheet.
    /// </summary>
    public static class RangeNameExtensions
    {
        /// <summary>
        /// Not referenced by any method in this class.
        /// </summary>
        private const Int32 MaxNumberNamesForBook = 500;

        private const String XL_NAME_TABLE_PREFIX = "table_";

        /// <summary>
        /// Query by the table name the range is referring to, overwrite the range's name
        /// if there is no name already. Multiple areas return an empty name.
        /// </summary>
        /// <param name="rng"></param>
        /// <param name="book"></param>
        /// <returns></returns>
        public static String ApplyTableRangeName(
            this Range rng, 
            Microsoft.Office.Interop.Excel.Workbook book = null)
        {
            if (book == null)
            {
                // The workbook that owns the range, which need not be the active one.
                book = rng.Worksheet.Parent as Microsoft.Office.Interop.Excel.Workbook;
            }

            // Stays empty for multi-area or read-only cases, so callers see an empty string
            // instead of an exception.
            String r = String.Empty;

            //Cannot manage multiple areas
            if (rng.Areas.Count > 1) return String.Empty;
            else if (book.ReadOnly) { return r; }

            // Any prefixed name whose range intersects this one counts, so an overlapping partial
            // range is found as well.
            Name xlName = rng.GetTableNameFromRange(book);
            if (xlName == null)
            {
                //look for an unused name that begins with the constant
                String tN = Guid.NewGuid().ToString("n").ToUpper().Substring(0, 10);
                // Ten uppercase hex characters from a GUID, giving a name such as table_ plus ten
                // characters (16 in all).
                r = $"{XL_NAME_TABLE_PREFIX}{tN}";
                // Regenerates until unused so an existing name is never silently re-pointed.
                while (book.NameExists(r))
                {
                    tN = Guid.NewGuid().ToString("n").ToUpper().Substring(0, 10);
                    r = $"{XL_NAME_TABLE_PREFIX}{tN}";
                }
                rng.Name = r;
            }
            else if (rng.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing].ToString() ==
                xlName.RefersToRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing])
            {
                // Addresses compared in A1 style only; the sheet is not part of the string, but
                // the lookup already limited matches to this sheet.
                r = xlName.Name; //range is referring to the name already
            }
            else
            {
                //name is overwritten with the new range's name
                r = xlName.Name;
                // Re-assigning the same name moves it to this range, so the old, merely
                // overlapping area loses the name.
                rng.Name = r;
            }

            return r;
        }

        /// <summary>
        /// Two ways of retrieving a range name (that begins with the table prefix)
        /// for a given range reference. The first is to query the name collection for 
        /// ranges that have the same intersection as the input range. The second is reference
        /// the range's worksheet hook on the names collection.
        /// http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel.worksheet.names.aspx
        /// http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel.names.add.aspx
        /// http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel._application.names.aspx
        /// </summary>
        /// <param name="rng"></param>
        /// <returns></returns>
        public static Name GetTableNameFromRange(
            this Range rng, 
            Microsoft.Office.Interop.Excel.Workbook book)
        {
            String _sheetName = rng.Parent.Name;
            
            foreach (Name xlName in book.Names)
            {
                if (xlName.Name.StartsWith(XL_NAME_TABLE_PREFIX))
                {
                    // Reading RefersToRange throws for names whose reference is broken, and also
                    // for names that refer to a constant or a formula; the catch below tells them
                    // apart.
                    try
                    {
                        //$CHANGED;add the sheet prefix in order to check for a 'fake' name, a reference error
                        String xlNameS = xlName.RefersTo.ToString();
                        Range xlNameRange = xlName.RefersToRange;
                        String xlNameAddress = xlNameRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
                        // A name referring to a range holds a sheet-qualified absolute reference
                        // ("!$"); "#" marks an error such as #REF!, so those names are skipped.
                        Boolean hasRangeRefs = !xlNameS.Contains("#") && xlNameS.Contains("!$");
                        if (!hasRangeRefs)
                        {
                            continue;
                        }
                        // Intersect fails across sheets, so names on other sheets are passed over
                        // first.
                        if (xlNameRange.Parent.Name != _sheetName)
                        {
                            continue;
                        }

                        // The first intersecting name in collection order wins; later overlapping
                        // names are never checked.
                        if (book.Application.Intersect(rng, xlNameRange) != null) return xlName;
                    }
                    catch (Exception)
                    {
                        //consume reference errors and delete name; other names are kept
                        try { if (xlName.RefersTo.ToString().Contains("#REF!")) xlName.Delete(); }
                        catch (Exception ex) { Log.Error(ex); }
                    }
                }
            }

            // Side effect: prefixed names with a #REF! reference met before a match have been
            // deleted from the workbook by this point.
            return null;
        }

        /// <summary>
        /// Query by the range name that is refering to the table name's range. If found,
        /// check for same start address before returning the name. 
        /// http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel.name.worksheet.aspx
        /// </summary>
        /// <param name="rng"></param>
        /// <returns></returns>
        public static String GetRangeName(this Range rng, Microsoft.Office.Interop.Excel.Workbook book)
        {
            // Empty means either no overlapping table name or one that only partly covers the
            // range.
            String r = String.Empty;

            Name tblName = rng.GetTableNameFromRange(book);
            if (tblName != null)
            {
                // Requires the exact same A1 address, not just the same start cell.
                if (tblName.RefersToRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing].ToString() ==
                    rng.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing].ToString())
                {
                    r = tblName.Name;
                }
            }

            return r;
        }

        /// <summary>
        /// Two ways of retrieving a range name for a given table name. The first is to query
        /// the name collection for ranges that begin with the expected name prefix. If found,
        /// it is tested for the same parent and if the range has a ranges intersect query for 
        /// the table name the behaviour of the two methods is identical. The second is to go
        /// looking for the referenced table, then retrieving the name from the names collection 
        /// by the index of the listobject in the sheet's collection of listobjects. Thus behaviour
        /// of the name queried is different.
        /// http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel.worksheet.names.aspx
        /// http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel.names.add.aspx
        /// http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel._application.names.aspx
        /// </summary>
        /// <param name="rng"></param>
        /// <returns></returns>
        public static Name GetTableNameFromRange_2(this Range rng)
        {
            String _sheetName = rng.Parent.Name;

            // Always searches the active workbook, not necessarily the one owning the range.
            foreach (Name xlName in rng.Application.ActiveWorkbook.Names)
            {
                if (xlName.Name.StartsWith(XL_NAME_TABLE_PREFIX))
                {
                    // A prefixed name with a broken reference throws from RefersToRange; it is
                    // skipped, not deleted.
                    try
                    {
                        if (xlName.RefersToRange.Parent.Name == _sheetName)
                        {
                            //$CHANGED;add the sheet prefix in order to check for a 'fake' name, a reference error
                            var xlNameS = xlName.RefersTo.ToString();
                            if (!xlNameS.Contains("#") && xlNameS.Contains("!$"))
                            {
                                if (rng.Application.Intersect(rng, xlName.RefersToRange) != null) return xlName;
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }

            return null;
        }

        /// <summary>
        /// Query for the range referred to by the table name (or start address of the table name)
        /// </summary>
        /// <param name="oRange"></param>
        /// <returns></returns>
        public static Range GetTableRange(this Range oRange)
        {
            Range r = null;

            // Uses the sheet's owning workbook, so it works when that workbook is not active.
            var xlTable = oRange.GetTableNameFromRange(oRange.Worksheet.Parent as Microsoft.Office.Interop.Excel.Workbook);
            // May return a range larger or smaller than the input, since any intersecting name
            // matches.
            if (xlTable != null) { r = xlTable.RefersToRange; }

            return r;
        }
    }
}
