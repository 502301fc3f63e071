using draterex.infra.contracts;
using System;
using System.Threading.Tasks;

namespace draterex.pm.version.update
{
    public interface IAppVersionUpdateService: IServiceCancellable
    {
        UpdateStatusEnum Status { get; }
        event EventHandler<UpdateStatusEventArgs> UpdateStatusEvent;
        Task StartUpdateAsync();
    }
}
