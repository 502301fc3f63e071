using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event PresNewAfter in MSO Host
    /// </summary>
    [InheritedExport(typeof(IRunOnPresNewAfter))]
    public interface IRunOnPresNewAfter
    {
        /// <summary>
        /// Runs after the new presentation exists, unlike RunOnPresNew.
        /// </summary>
        void RunOnPresNewAfter(Presentation pres);
    }
}
