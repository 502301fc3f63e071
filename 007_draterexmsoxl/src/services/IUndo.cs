/*
 * An undo service contract that exposes its entries as a StackList of UndoEntry, and adds a titled
 * entry for either a Range or a Chart.
 */
using draterex.utils.objects;
using ExcelInterop = Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.services
{
    public interface IUndo
    {
        StackList<UndoEntry> Items { get; }
        void AddUndoEntry(string title, ExcelInterop.Range rng);
        void AddUndoEntry(string title, ExcelInterop.Chart chart);
    }
}
