/*
 * An MEF-exported contract taking the closing Workbook; Cancel is passed by reference, so an
 * implementer's assignment reaches the caller.
 */
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.events
{
    /// <summary>
    /// Workbook close event
    /// </summary>
    [InheritedExport]
    public interface IRunOnBookClose
    {
        void RunOnBookClose(Workbook book, ref bool Cancel);
    }
}
