using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event Pres Open after in MSO Host
    /// </summary>
    [InheritedExport(typeof(IRunOnPresOpenAfter))]
    public interface IRunOnPresOpenAfter
    {
        /// <summary>
        /// Runs once the presentation has finished opening and can be read.
        /// </summary>
        void RunOnPresOpenAfter(Presentation pres);
    }
}
