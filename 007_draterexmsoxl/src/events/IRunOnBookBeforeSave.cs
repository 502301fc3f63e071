/*
 * A contract taking a Workbook and a saveAsUI flag; cancel is passed by reference so an
 * implementer can hand a value back.
 */
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.events
{
    [InheritedExport]
    public interface IRunOnBookBeforeSave
    {
        void RunOnBookBeforeSave(Workbook book, bool saveAsUI, ref bool cancel);
    }
}
