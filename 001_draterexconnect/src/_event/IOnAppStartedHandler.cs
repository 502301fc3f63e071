/*
 * Contract for startup work, exported for each implementer through InheritedExport.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace draterex.connect._event
{
    [InheritedExport]
    interface IOnAppStartedHandler
    {
        Task RunOnAppStart();
    }
}
