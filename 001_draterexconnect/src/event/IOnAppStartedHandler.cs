/*
 * Contract whose implementers are exported to MEF automatically and run asynchronous startup work.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace draterex.connect.@event
{
    [InheritedExport]
    internal interface IOnAppStartedHandler
    {
        Task RunOnAppStart();
    }
}
