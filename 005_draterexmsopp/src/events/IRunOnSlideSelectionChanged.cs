using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event Slide Selection Change
    /// </summary>
    [InheritedExport(typeof(IRunOnSlideSelectionChanged))]
    public interface IRunOnSlideSelectionChanged
    {
        /// <summary>
        /// The range may hold several slides when more than one is selected.
        /// </summary>
        void RunOnSlideSelectionChanged(SlideRange sldRange);
    }
}
