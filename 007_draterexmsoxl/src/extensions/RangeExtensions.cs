using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

using draterex.infra.services.logging;
using draterex.infra.exceptions;
using Range = Microsoft.Office.Interop.Excel.Range;


namespace draterex.mso.xl.extensions {
    public static class RangeExtensions {

        public static int CountNonEmptyValues(this Range rng) {
            // A failed CountA is logged and gives -1, so callers comparing with zero treat it as
            // non-empty.
            double cntVals = -1;
            try {
                cntVals = rng.Application.WorksheetFunction.CountA(rng);
            } catch (Exception exc) {
                Log.Error(exc);
            }
            return (int)cntVals;
        }

        public static bool IsFullSheet(this Range range) {
            return range.Address == range.Application.Cells.Address;
        }

        public static bool IsSingleCell(this Range range) {
            // A whole-sheet Range holds more cells than an int can count, so it is excluded before
            // Count is read.
            if(IsFullSheet(range)) return false;
            return range.Count == 1;
        }

        public static bool IsEmpty(this Range rng, bool @throw = false) {
            var cntVals = CountNonEmptyValues(rng);
            if(cntVals == 0 && @throw) {
                // The message is shown to the user as a warning when the selection has no filled
                // cells.
                throw new AppExceptionWarning("Please select non empty range and try again.");
            }
            return cntVals == 0;
        }

        public static bool IsNumeric(this Range rng) {
            bool result = false;
            try {
                result = rng.Application.WorksheetFunction.IsNumber(rng.Value2);
            } catch (Exception exc) {
                Log.Error(exc);
            }
            return result;
        }

        public static bool IsConstantCell(this Range cell) {
            var ct = GetCellType(cell);
            // Formula and Blank cells never count as constants, even when a formula returns a
            // constant value.
            return new[] { CellType.Text, CellType.Number, CellType.Date }.Contains(ct);
        }


        public static void ForEach<C>(this Range range, Action<C> action) {
            range.Cast<C>().ToList().ForEach(action);
        }


        public static Range Union(this IEnumerable<Range> cells) {
            if(cells == null) return null;
            // A single cell is returned as it is, because Application.Union needs at least two
            // ranges.
            if(cells.Count() == 1) return cells.Single();


            Range result = null;
            foreach(var cell in cells) {
                if(result == null) {
                    // The first element seeds the result, and each later cell is then merged into
                    // it one by one.
                    result = cells.First();
                    continue;
                }
                result = result.Application.Union(result, cell);
            }
            return result;
        }

        public static Worksheet GetWorksheet(this Range rng) {
            return (Worksheet)rng.Parent;
        }

        /// <summary>
        /// Returns a new <see cref="Range"/> which only contains the cells in the
        /// given <paramref name="range"/> which have neither blank or empty values.
        /// </summary>
        /// <remarks>
        /// If the specified <paramref name="range"/> contains no non-blank/non-empty
        /// cells, the returned range is <c>null</c>.
        /// </remarks>
        public static Range GetNonBlankCells(this Range range) {
            if(range == null) throw new ArgumentNullException("range");

            if(IsSingleCell(range)) {
                if(GetCellType(range) == CellType.Blank) return null;
                else return range;
            }

            // Union of the constant cells and the formula cells of the selection. A formula that
            // returns an empty string still counts as filled here. SpecialCells throws when
            // nothing matches, so a kind with no cells is left out.
            Range constants = null, formulas = null;
            try { constants = range.Cells.SpecialCells(XlCellType.xlCellTypeConstants); } catch(Exception) { }
            try { formulas = range.Cells.SpecialCells(XlCellType.xlCellTypeFormulas); } catch(Exception) { }
            return new[] { constants, formulas }.Where(r => r != null).Union();
        }

        /// <summary>
        /// Returns a new <see cref="Range"/> which only contains the cells in the
        /// given <paramref name="range"/> which have constant values.
        /// </summary>
        /// <remarks>
        /// If the specified <paramref name="range"/> contains no non-blank/non-empty
        /// cells, the returned range is <c>null</c>.
        /// </remarks>
        public static Range GetConstantsRange(this Range range) {
            if(range == null) throw new ArgumentNullException("range");

            if(IsSingleCell(range)) {
                if(!IsConstantCell(range)) return null;
                return range;
            }

            // Only the visible constant cells are kept, so filtered or hidden rows are skipped.
            // SpecialCells throws when nothing matches, and null is returned then.
            try {
                return range.SpecialCells(XlCellType.xlCellTypeConstants).SpecialCells(XlCellType.xlCellTypeVisible);
            } catch(Exception) {
                return null;
            }
        }


        /// <summary>
        /// Returns a new <see cref="Range"/> of text cells to process
        /// and leaves out: numeric and empty cells.
        /// </summary>
        /// <remarks>
        /// If the specified <paramref name="range"/> contains no non-blank/non-empty
        /// cells, the returned range is <c>null</c>.
        /// </remarks>
        public static Range GetConstantsTextRange(this Range range) {
            if(range == null) throw new ArgumentNullException("range");

            if(IsSingleCell(range)) {
                return GetCellType(range) == CellType.Text ? range : null;
            }


            Range result = null;
            try {
                // SpecialCells throws when nothing matches, and this method then returns null
                // instead of passing the exception on.
                result = range.SpecialCells(XlCellType.xlCellTypeConstants).SpecialCells(XlCellType.xlCellTypeVisible);
            } catch(Exception exc) {
                Log.Debug(exc.Message);
                return null;
            }
            // Dates and numbers both pass IsNumber, so only strings, booleans and errors remain.
            // If every cell is numeric, the Union of the empty sequence gives null.
            return result.Cells.Cast<Range>().Where(cell => !cell.IsNumeric()).Union();
        }

        public static CellType GetCellType(this Range cell) {
            if(cell == null) throw new ArgumentNullException("cell");
            if(cell.Count != 1) throw new ArgumentException("Only single cell range is supported");

            // Anything not matched below, such as a string, a boolean or an error value, falls
            // through as Text.
            var result = CellType.Text;


            // Order matters: a formula cell is reported as Formula whatever its result, and Value2
            // null means Blank. Value keeps dates as DateTime while Value2 turns them into a
            // double, so a double or decimal in Value means Number, and a double only in Value2
            // means Date.
            if(Convert.ToBoolean(cell.HasFormula)) result = CellType.Formula;
            else if(cell.Value2 == null) result = CellType.Blank;
            else if(cell.Value is double || cell.Value is decimal) result = CellType.Number;
            else if(cell.Value2 is double) result = CellType.Date;

            return result;
        }

        public enum CellType {
            Blank, Date, Formula, Number, Text
        }

    }
}
