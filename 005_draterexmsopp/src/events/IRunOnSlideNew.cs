using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event for a new Slide
    /// </summary>
    [InheritedExport(typeof(IRunOnSlideNew))]
    public interface IRunOnSlideNew
    {
        /// <summary>
        /// Implementations receive the slide that was just added.
        /// </summary>
        void Run(Slide newSlide);
    }
}
