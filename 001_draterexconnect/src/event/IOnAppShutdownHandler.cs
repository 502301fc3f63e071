/*
 * Contract whose implementers are exported to MEF automatically and run shutdown work.
 */
using System.ComponentModel.Composition;

namespace draterex.connect.@event
{
    [InheritedExport]
    internal interface IOnAppShutdownHandler
    {
        void RunOnAppShutdown();
    }
}
