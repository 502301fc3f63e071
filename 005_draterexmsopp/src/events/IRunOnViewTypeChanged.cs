using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event View Type Change
    /// </summary>
    [InheritedExport(typeof(IRunOnViewTypeChanged))]
    public interface IRunOnViewTypeChanged
    {
        /// <summary>
        /// Receives the new view type, so handlers can react to the view mode.
        /// </summary>
        void RunOnViewTypeChanged(PpViewType viewType);
    }
}
