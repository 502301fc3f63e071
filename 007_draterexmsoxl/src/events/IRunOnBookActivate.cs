/*
 * A one-method contract taking a Workbook, and MEF exports every class that implements it.
 */
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;

namespace draterex.mso.xl.events
{
    [InheritedExport]
    public interface IRunOnBookActivate
    {
        void RunOnBookActivate(Workbook book);
    }
}
