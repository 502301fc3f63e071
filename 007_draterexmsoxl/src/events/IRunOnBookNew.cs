/*
 * A one-method contract taking a Workbook, exported by MEF for each implementer.
 */
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.events
{
    [InheritedExport]
    public interface IRunOnBookNew
    {
        void RunOnBookNew(Workbook book);
    }
}
