using System;
using draterex.mso.host.extensions;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.extensions
{
    public static class SheetExtensions
    {
        /// <summary>
        /// Toggle visibility of shapes on the worksheet. Shapes with drawing type of
        /// chart are ignored
        /// </summary>
        /// <param name="visible">if true make visible,false</param>
        public static void ToggleShapes(this Worksheet xlSheet, Boolean visible)
        {
            foreach (Microsoft.Office.Interop.Excel.Shape x in xlSheet.Shapes)
            {
                // Charts are excluded so embedded charts keep their visibility.
                if (x.Type != MsoShapeType.msoChart)
                {
                    // ToTri converts the Boolean to the Office tri-state value that Shape.Visible
                    // expects.
                    x.Visible = visible.ToTri();
                }
            }
        }

        /// <summary>
        /// Query for the workbook that owns the worksheet
        /// </summary>
        /// <param name="xlSheet"></param>
        /// <returns></returns>
        public static Workbook GetWorkbook(this Worksheet xlSheet)
        {
            // Null if Parent is not a Workbook.
            return xlSheet.Parent as Workbook;
        }
    }
}
