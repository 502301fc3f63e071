using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event pres New in MSO Host
    /// </summary>
    [InheritedExport(typeof(IRunOnPresNew))]
    public interface IRunOnPresNew
    {
        /// <summary>
        /// Runs for each class implementing this, since the export is inherited.
        /// </summary>
        void RunOnPresNew(Presentation pres);
    }
}
