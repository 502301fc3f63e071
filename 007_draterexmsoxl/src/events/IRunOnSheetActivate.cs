/*
 * An MEF-exported contract that receives the activated sheet, typed as object.
 */
using System.ComponentModel.Composition;

namespace draterex.mso.xl.events
{
    [InheritedExport]
    public interface IRunOnSheetActivate
    {
        void RunOnSheetActivate(object Sh);
    }
}
