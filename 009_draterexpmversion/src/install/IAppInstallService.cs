/*
 * Declares the installer contract and its result, which holds a status of OK, cancelled or error
 * plus an optional message.
 */
using System.Threading.Tasks;

namespace draterex.pm.version.install
{
    internal interface IAppInstallService
    {
        void StartMsi(string installerFilePath);
        Task<InstallationResult> StartMsiSilentAsync(string installerFilePath);
    }

    class InstallationResult
    {
        public InstallationStatus Status { get; set; }
        public string Message { get; set; }
    }

    enum InstallationStatus
    {
        OK,
        CANCELLED,
        ERROR
    }
}
