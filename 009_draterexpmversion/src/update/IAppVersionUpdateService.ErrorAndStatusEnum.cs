using draterex.infra.contracts;
using System;
using System.Threading.Tasks;

namespace draterex.pm.version.update
{

    public partial interface IAppVersionUpdateService : IServiceCancellable
    {
        /// <summary>
        /// If install attempt raised an error, an explanation will appear here.
        /// </summary>
        string Error { get; }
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
