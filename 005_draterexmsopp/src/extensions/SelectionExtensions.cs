/*
 * Reports table cells as selected only when exactly one shape is selected, that shape holds a
 * table, and GetTableSelectedCellsAddress returns at least one cell address.
 */
using draterex.mso.host.models;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.Collections.Generic;

namespace draterex.mso.pp.extensions
{
    public static class SelectionExtensions
    {
        public static bool AreTableCellsSelected(this Selection sel)
        {
            if (sel.Type == PpSelectionType.ppSelectionShapes && sel.ShapeRange.Count == 1 && sel.ShapeRange[1].HasTable == MsoTriState.msoTrue)
            {
                List<CellAddress> cellList = sel.ShapeRange[1].Table.GetTableSelectedCellsAddress();
                return cellList.Count > 0;
            }
            return false;
        }
    }
}
