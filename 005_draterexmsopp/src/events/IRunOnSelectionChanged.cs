using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;


namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event Selection Change in MSO Host
    /// </summary>
    [InheritedExport(typeof(IRunOnSelectionChanged))]
    public interface IRunOnSelectionChanged
    {
        /// <summary>
        /// Receives the host selection object; its contents depend on the current view.
        /// </summary>
        void RunOnSelectionChanged(Selection sel);
    }
}
