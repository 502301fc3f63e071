/*
 * Draws or recolors cell borders using theme colors. The edge loops run over the integer values
 * from xlEdgeLeft to xlEdgeRight. In Excel's enumeration these are the four outer edges: left,
 * top, bottom and right. Inside and diagonal borders are never touched.
 */
using draterex.infra.exceptions;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;

namespace draterex.mso.xl.extensions
{
    static public class RangeBorderExtensions

    {
        /// <summary>
        /// Sets one border as a continuous line in the given theme color. The weight is medium when
        /// thick is true and thin otherwise.
        /// </summary>
        static public void SetBorder(this Excel.Range rng, Excel.XlBordersIndex type, Microsoft.Office.Core.MsoThemeColorIndex color, bool thick = false)
        {

            Excel.Border xlB = rng.Borders[type];

            xlB.LineStyle = Excel.XlLineStyle.xlContinuous;
            xlB.ThemeColor = color;

            if (thick)
            {
                xlB.Weight = Excel.XlBorderWeight.xlMedium;
            }
            else
            {
                xlB.Weight = Excel.XlBorderWeight.xlThin;
            }

        }
        /// <summary>
        /// On a multi-cell range each edge is the outer edge of the whole block. Every edge is thin
        /// except the bottom, which becomes medium when bottomThick is true.
        /// </summary>
        static public void BorderOutside(this Excel.Range range, MsoThemeColorIndex color, bool bottomThick = true)
        {
            for (int i = (int)Excel.XlBordersIndex.xlEdgeLeft; i <= (int)Excel.XlBordersIndex.xlEdgeRight; i++)
            {
                Excel.Border b = range.Borders[(Excel.XlBordersIndex)i];
                b.LineStyle = Excel.XlLineStyle.xlContinuous;
                b.ThemeColor = color;
                b.Weight = Excel.XlBorderWeight.xlThin;
                if (bottomThick)
                {
                    if ((int)Excel.XlBordersIndex.xlEdgeBottom == i)
                        b.Weight = Excel.XlBorderWeight.xlMedium;
                }
            }
        }
        static public void BordersRepaint(this Excel.Range rng, MsoThemeColorIndex color)
        {
            // Works cell by cell and only recolors edges that are already drawn, keeping their
            // line style and weight. Blank edges stay blank.
            foreach (Excel.Range cell in rng.Cells)
            {
                if (cell.Borders.Count > 0)
                {
                    for (int i = (int)Excel.XlBordersIndex.xlEdgeLeft; i <= (int)Excel.XlBordersIndex.xlEdgeRight; i++)
                    {
                        Excel.Border bdr = cell.Borders[(Excel.XlBordersIndex)i];
                        // Any LineStyle but xlLineStyleNone means a line is drawn on that edge; dashed,
                        // dotted and double lines have negative values too.
                        if ((int)bdr.LineStyle != (int)Excel.XlLineStyle.xlLineStyleNone)
                        {
                            bdr.ThemeColor = color;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Gives the same result as BorderOutside with bottomThick left true. A null range throws
        /// ArgumentNullException here instead of failing at the Borders call.
        /// </summary>
        static public void SetLinesAround(this Excel.Range rng, MsoThemeColorIndex color)
        {
            if(rng == null) throw new System.ArgumentNullException(nameof(rng));

            Excel.Border b;
            for (int i = (int)Excel.XlBordersIndex.xlEdgeLeft; i <= (int)Excel.XlBordersIndex.xlEdgeRight; i++)
            {

                b = rng.Borders[(Excel.XlBordersIndex)i];

                b.LineStyle = Excel.XlLineStyle.xlContinuous;
                b.ThemeColor = color;
                b.Weight = Excel.XlBorderWeight.xlThin;
                if ((int)Excel.XlBordersIndex.xlEdgeBottom == i) b.Weight = Excel.XlBorderWeight.xlMedium;
            }
        }

    }
}
