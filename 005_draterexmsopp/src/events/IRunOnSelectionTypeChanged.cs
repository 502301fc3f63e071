using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event Selection change  in MSO Host
    /// </summary>
    [InheritedExport(typeof(IRunOnSelectionTypeChanged))]
    public interface IRunOnSelectionTypeChanged
    {
        /// <summary>
        /// Gets only the selection type, not the selection itself.
        /// </summary>
        void RunOnSelTypeChanged(PpSelectionType selectionType);
    }
}
