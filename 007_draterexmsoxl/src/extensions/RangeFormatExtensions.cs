/*
 * Extension methods that read the decimal precision Excel currently shows in a range and rewrite
 * number-format strings to match it. A precision is taken from the displayed text or the format of
 * the first numeric cell found, and is compared with the zeros after the "." in the first section
 * of a format. CorrectPrecision then rewrites every ";" section, and CompilePrecision builds the
 * new decimal part. Formats are applied through the range's NumberFormat property.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace draterex.mso.xl.extensions
{
    public static class RangeFormatExtensions
    {
        /// <summary>
        /// Merges number format to data decimal points
        /// </summary>
        /// <param name="range"></param>
        /// <param name="dataFormat"></param>
        /// <returns>Resulted number format</returns>
        public static string MergeDecimalPointsToFormat(this Range range, string dataFormat)
        {
            //Handle values, not set in the selection
            int rangeDformatPrescision = range.GetRangeNumberPrecision(-1);

            // A result of -1 means no numeric cell was found, so the format is returned unchanged.
            // Unlike ApplyNumberDataFormat, "General" and formats without "." are still passed to
            // CorrectPrecision here.
            if (rangeDformatPrescision > -1)
            {
                var formatCellPrecision = dataFormat.Split(';')[0].GetNumberFormatPrecision();

                if (formatCellPrecision != rangeDformatPrescision)
                    dataFormat = CorrectPrecision(dataFormat, rangeDformatPrescision);
            }
            return dataFormat;
        }

        public static void ApplyNumberDataFormat(this Range range, string dataFormat, int dataFormatPrecision = -1)
        {
            // The range is checked only when the caller passes no explicit precision. A supplied
            // precision means dataFormat is applied exactly as given.
            if (dataFormatPrecision == -1)
            {
                dataFormatPrecision = dataFormat.Split(';')[0].GetNumberFormatPrecision();
                //Handle values, not set in the selection
                int rangeNPrecision = range.GetRangeNumberPrecision(-1);
                if (rangeNPrecision > -1)
                    if (dataFormatPrecision != rangeNPrecision)
                        dataFormat = SetFormatPrecision(dataFormat, rangeNPrecision);
            }
            range.NumberFormat = dataFormat;
            // Wrapping is turned off each time a format is applied.
            range.WrapText = false;
        }

        public static int GetRangeNumberPrecision(this Range range, int defPrecision = 1)
        {
            int resultPrecision = defPrecision;

            string decimalSeparator = range.Application.DecimalSeparator;
            Range numberCell = null;
            // Excel 2013 and later report a major version above 14. Only those versions also
            // accept formula cells, through WorksheetFunction.IsFormula.
            if (System.Version.Parse(range.Application.Version).Major > 14) // itsn't working in Excel ver < 2013
            {
                numberCell = range.Cells.Cast<Range>().FirstOrDefault(c => (c.Application.WorksheetFunction.IsNumber(c) || c.Application.WorksheetFunction.IsFormula(c)));
            }
            else
                numberCell = range.Cells.Cast<Range>().FirstOrDefault(c => c.Application.WorksheetFunction.IsNumber(c));


            if (numberCell != null)
            {
                // Percent signs, spaces and surrounding quotes are removed from the shown text
                // before the separator is searched for.
                string format = ((string)numberCell.Text.Replace("%", "")).Replace(" ", "").Trim('"', ' ');
                // Precision is the number of digits right after the separator, so a suffix such as
                // a currency sign is not counted. With separator "." and text "12.345" that is 3.
                int pos = format.IndexOf(decimalSeparator);
                // A numeric cell whose text has no separator counts as 0 decimals, not as the
                // default.
                if (pos == -1) resultPrecision = 0;
                else resultPrecision = format.Substring(pos + 1).TakeWhile(char.IsDigit).Count();
            }
            return resultPrecision;
        }

        public static int GetRangeNumberPrecisionTable(this Range range)
        {
            Microsoft.Office.Interop.Excel.Application xlApp = range.Application;

            // The first numeric cell with a usable format decides the result. Cells formatted as
            // percent, or whose first section has no "0", are skipped.
            foreach (Range cl in range.Cells)
            {
                if (!xlApp.WorksheetFunction.IsNumber(cl)) continue;

                if (cl.NumberFormat.ToString() == "General")
                {
                    var decimalSeparator = xlApp.DecimalSeparator;
                    int separatorPos = cl.Value2.ToString().LastIndexOf(decimalSeparator);
                    if (separatorPos == -1) return 0;
                    // Under "General" the raw value is measured instead. Value2 12.345 gives
                    // "12.345", length 6 minus separator index 2 minus 1, so 3.
                    return cl.Value2.ToString().Length - cl.Value2.ToString().LastIndexOf(decimalSeparator) - 1;
                }
                else
                {
                    string[] formats = cl.NumberFormat.ToString().Split(';');
                    if (formats[0].Contains("%") || !formats[0].Contains("0")) continue;
                    return GetNumberFormatPrecision(formats[0]);
                }
            }
            // 0 is returned when no cell qualifies, including an empty range.
            return 0;
        }

        public static int GetNumberFormatPrecision(this string format)
        {
            // A format with no "." reports 0 decimals. Otherwise the count is the zeros right
            // after the first ".", so "#,##0.00" gives 2.
            var dotPos = format.IndexOf(".");
            if (dotPos == -1)
                return 0;
            return format.Substring(dotPos + 1).TakeWhile(c => c == '0').Count();
        }

        private static string GetFirstNumberCellFormat(this Range range)
        {
            // The full format of the first numeric cell is returned, but only when that format has
            // more than one section and its first section has a "0" and no "%". Otherwise the
            // result is null.
            var format = range.Cells.Cast<Range>()
                .Where(c => c.Application.WorksheetFunction.IsNumber(c))
                .Select(c => new { c, fmt = (string)c.NumberFormat })
                .Where(b => b.fmt.Contains(";"))
                .Select(b => new { b, firstSection = b.fmt.Split(';')[0] })
                .Where(b => b.firstSection.Contains("0") && !b.firstSection.Contains("%"))
                .Select(b => (string)b.b.c.NumberFormat);

            return format.FirstOrDefault();
        }
        private static string SetFormatPrecision(string format, int precision)
        {
            // "General" and formats with no decimal part are left as they are, so a plain integer
            // format is never widened.
            if (format == "General")
                return format;

            if (!format.Contains(".")) // as "0"
                return format;

            return CorrectPrecision(format, precision);
        }


        /// <summary>
        /// Set the cell format to the General
        /// </summary>
        public static void ClearFormat(this Range range)
        {
            range.NumberFormat = "General";
        }

        private static string CorrectPrecision(string nFormat, int targetPres)
        {
            string[] posFormat = nFormat.Split(';');
            List<string> nFormats = new List<string>();

            foreach (string format in posFormat)
            {
                string resultNFormat = format;

                // The numeric part of each section is taken as the span from its first to its last
                // "0". A section with no zero, such as a text section, is copied unchanged.
                var pos = format.IndexOf("0");
                var pose = format.LastIndexOf("0");
                if (pos > -1 && pose > -1)
                {
                    string currNumberFormat = format.Substring(pos, pose - pos + 1);
                    if (currNumberFormat.Contains("."))
                    {
                        var pre = currNumberFormat.Substring(currNumberFormat.IndexOf("."));
                        // The part from "." to the last zero is replaced. With "#,##0.00" and a
                        // target of 3, ".00" becomes ".000". With a target of 0 the decimal part
                        // is removed entirely.
                        resultNFormat = format.Replace(pre, CompilePrecision(targetPres));
                    }
                    else
                    {
                        // With "0" and a target of 2, the result is "0.00".
                        resultNFormat = format.Replace(currNumberFormat, currNumberFormat + CompilePrecision(targetPres)); // pad decimal place
                    }
                }
                nFormats.Add(resultNFormat);
            }
            return string.Join(";", nFormats.ToArray());
        }

        private static string CompilePrecision(int precisionPoints)
        {
            if (precisionPoints > 0)
            {
                var padString = ".";

                var padChar = '0';
                // The "." is padded to 1 + precisionPoints characters, so 2 gives ".00". Zero or a
                // negative count gives an empty string, which drops the decimal part.
                return padString.PadRight(1 + precisionPoints, padChar);
            }
            else
                return string.Empty;
        }
    }
}
