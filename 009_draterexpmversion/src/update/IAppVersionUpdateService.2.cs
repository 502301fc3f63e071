using draterex.infra.contracts;
using System;
using System.Threading.Tasks;

namespace draterex.pm.version.update
{

    public interface IAppVersionUpdateService : IServiceCancellable
    {
        event EventHandler<UpdateStatusEventArgs> UpdateStatusEvent;

        /// <summary>
        /// If install attempt raised an error, an explanation will appear here.
        /// </summary>
        string Error { get; }

        /// <summary>
        /// Download update msi and run installer.
        /// </summary>
        Task StartUpdateAsync();
    
    }

    public enum UpdateStatusEnum
    {
        Idle,
        Downloading,
        Installing,
        Cancelled,
        Error,
        Completed
    }

}
