using Microsoft.Office.Interop.PowerPoint;
using System.ComponentModel.Composition;

namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event pres Change in MSO Host
    /// </summary>
    [InheritedExport(typeof(IRunOnPresChanged))]
    public interface IRunOnPresChanged
    {
        /// <summary>
        /// Every class implementing this is exported through MEF, so each implementation gets the
        /// call.
        /// </summary>
        void RunOnPresChange(Presentation pres);
    }
}
