/*
 * Declares update states with fixed numeric values, and the contract for a cancellable update
 * service that raises status events and exposes an error.
 */
using draterex.core.contracts;
using System;
using System.Threading.Tasks;

namespace draterex.core.version.update
{
    public enum UpdateStatusEnum
    {
        Idle = 0,
        Downloading = 1,
        Installing = 2,
        Cancelled = 3,
        Error = 4,
        Completed = 5,
    }

    public interface IAppVersionUpdateService : IServiceCancellable
    {
        event EventHandler<UpdateStatusEventArgs> UpdateStatusEvent;

        string Error { get; }        

        Task StartUpdateAsync();
    }
}
