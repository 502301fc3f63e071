using draterex.infra.contracts;
using System;
using System.Threading.Tasks;

namespace draterex.pm.version.update
{
    public partial interface IAppVersionUpdateService: IServiceCancellable
    {
        UpdateStatusEnum Status { get; }
        event EventHandler<UpdateStatusEventArgs> UpdateStatusEvent;
        /// <summary>
        /// Download update msi and run installer.
        /// </summary>
        Task StartUpdateAsync();
    }
}
