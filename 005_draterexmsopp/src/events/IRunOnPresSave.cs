using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event pres Save in MSO Host
    /// </summary>
    [InheritedExport(typeof(IRunOnPresSave))]
    public interface IRunOnPresSave
    {
        /// <summary>
        /// Implementations are found by MEF because the export is inherited.
        /// </summary>
        void RunOnPresSave(Presentation pres);
    }
}
