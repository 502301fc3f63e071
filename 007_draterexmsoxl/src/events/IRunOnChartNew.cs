/*
 * An MEF-exported contract that receives the new Chart together with its Workbook.
 */
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.events
{
    [InheritedExport]
    public interface IRunOnChartNew
    {
        void RunOnChartNew(Workbook Wb, Chart Ch);
    }
}
