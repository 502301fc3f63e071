/*
 * An MEF-exported contract that receives the selected Range, with its sheet typed as object.
 */
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.events
{
    [InheritedExport]
    public interface IRunOnRangeSelection
    {
        void RunOnRangeSelection(object Sh, Range Target);
    }
}
