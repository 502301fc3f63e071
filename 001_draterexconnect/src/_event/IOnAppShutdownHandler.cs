/*
 * Contract for shutdown work; InheritedExport exports every implementer through MEF.
 */
using System.ComponentModel.Composition;

namespace draterex.connect._event
{
    [InheritedExport]
    interface IOnAppShutdownHandler
    {
        void RunOnAppShutdown();
    }
}
