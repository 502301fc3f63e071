/*
 * A parameterless Run contract, and [InheritedExport] exports each implementing class to MEF.
 */
using System.ComponentModel.Composition;

namespace draterex.mso.xl.events
{
    [InheritedExport]
    public interface IRunOnSelectionTypeChanged
    {
        void Run();
    }
}
