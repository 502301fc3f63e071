/*
 * Table helpers that scan cells row by row, 1-based, to collect the selected cells as shapes or as
 * row/column addresses, and that apply a table style and check that it took effect.
 */
using draterex.infra.exceptions;
using draterex.mso.host.models;
using System.Collections.Generic;
using ppt = Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.extensions
{
    public static class TableExtensions
    {
        /// <summary>
        /// Returns an empty list when no cell is selected; the order is row-major.
        /// </summary>
        public static IEnumerable<ppt.Shape> GetTableSelectedCellShapes(this ppt.Table table)
        {
            List<ppt.Shape> shapes = new List<ppt.Shape>();
            for (int rows = 1; rows <= table.Rows.Count; rows++)
            {
                for (int cols = 1; cols <= table.Columns.Count; cols++)
                {
                    if (table.Cell(rows, cols).Selected)
                    {
                        var c = table.Cell(rows, cols);
                        shapes.Add(c.Shape);
                    }
                }
            }
            return shapes;

        }

        /// <summary>
        /// The addresses use the same 1-based row and column numbers as table.Cell.
        /// </summary>
        public static List<CellAddress> GetTableSelectedCellsAddress(this ppt.Table table)
        {
            var cells = new List<CellAddress>();
            for (int rows = 1; rows <= table.Rows.Count; rows++)
            {
                for (int cols = 1; cols <= table.Columns.Count; cols++)
                {
                    if (table.Cell(rows, cols).Selected)
                    {
                        cells.Add(new CellAddress() { Row = rows, Col = cols});
                    }
                }
            }
            return cells;

        }

        /// <summary>
        /// A null styleId is replaced by the fixed style id before applying. If the table's
        /// resulting Style.Id differs from the requested one, an AppException is thrown.
        /// </summary>
        public static void ApplyStyleOrEmpty(this ppt.Table table, string styleId = null)
        {
            // no style
            if (styleId == null) styleId = "{2D5ABB26-0587-4C30-8999-92F81FD0307C}";
            table.ApplyStyle(styleId);
            if (table.Style.Id != styleId)
            {
                // applies no style issue
                {
                    throw new AppException("Applied style does not match");
                }
            }
        }
    }
}
