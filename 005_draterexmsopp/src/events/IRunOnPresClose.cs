using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;


namespace draterex.mso.pp.events
{
    /// <summary>
    /// Defines how to handle the Event pres Close in MSO Host
    /// </summary>
    [InheritedExport(typeof(IRunOnPresClose))]
    public interface IRunOnPresClose
    {
        /// <summary>
        /// Setting cancel to true asks the host to keep the presentation open.
        /// </summary>
        void RunOnPresClose(Presentation pres, ref bool cancel); 
    }
}
