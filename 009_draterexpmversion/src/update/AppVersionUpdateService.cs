/*
 * Runs an application update in order: fetch the latest remote version, download its installer
 * into the install folder, then start the MSI install. Cancel may run while StartUpdateAsync is
 * waiting. It stops the download held in serviceCancellable and sets Cancelled, which
 * StartUpdateAsync checks between steps.
 */
using System;
using draterex.infra.constants;
using System.ComponentModel.Composition;
using System.IO;
using draterex.pm.version.version;
using draterex.infra.contracts;
using System.Threading.Tasks;
using draterex.pm.version.install;
using draterex.infra.services.api;
using draterex.infra.services.logging;

namespace draterex.pm.version.update
{
    [Export(typeof(IAppVersionUpdateService))]
    internal class AppVersionUpdateService : IAppVersionUpdateService
    {
        [Import] private IAppVersionService appVersionService { get; set; }
        [Import] private IAppInstallService appInstallService { get; set; }
        /// <summary>
        /// Holds the download only while it runs, so Cancel can reach it; it is null before and
        /// after.
        /// </summary>
        private IServiceCancellable serviceCancellable;
        public UpdateStatusEnum Status { get; private set; }
        public string Error { get; private set; }

        public event EventHandler<UpdateStatusEventArgs> UpdateStatusEvent;

        /// <summary>
        /// This is the only path that notifies listeners; the direct writes to Status elsewhere in
        /// this class raise no event.
        /// </summary>
        private void SetStatus(UpdateStatusEnum status)
        {
            Status = status;
            UpdateStatusEvent?.Invoke(this, new UpdateStatusEventArgs
            {
                UpdateStatus = status
            });
        }
        public void Cancel()
        {
            // A failure while cancelling is only logged, so the status still becomes Cancelled.
            try
            {
                serviceCancellable?.Cancel();
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
            SetStatus(UpdateStatusEnum.Cancelled);
        }

        public async Task StartUpdateAsync()
        {
            // A cancel or an error of an earlier update must not stop or mark this one.
            Status = UpdateStatusEnum.Idle;
            Error = null;
            try
            {
                var appVersionLatest = await appVersionService.GetVersionRemoteAsync();
                var fileDownloadUrl = appVersionLatest.UrlInstall;
                var fileSavePath = GetDownloadFilePath(fileDownloadUrl);
                // The remote lookup has nothing to cancel, so a Cancel during it is only noticed
                // here.
                if (Status == UpdateStatusEnum.Cancelled) return;
                var downloadedFilePath = await StartDownload(fileDownloadUrl, fileSavePath);
                // Catches a Cancel that lands after the download finished, so no install starts.
                if (Status == UpdateStatusEnum.Cancelled) return;
                SetStatus(UpdateStatusEnum.Installing);
                appInstallService.StartMsi(downloadedFilePath);
            }
            catch (Exception e)
            {
                // A download stopped by Cancel ends here too; its status stays Cancelled.
                if (Status != UpdateStatusEnum.Cancelled)
                {
                    Status = UpdateStatusEnum.Error;
                    Error = e.Message;
                }
                // Listeners get Error and the message here even when Status stays Cancelled.
                UpdateStatusEvent?.Invoke(this, new UpdateStatusEventArgs
                {
                    UpdateStatus = UpdateStatusEnum.Error,
                    Error = e.Message
                });
                Log.Error(e);
            }
            finally
            {
                serviceCancellable = null;
            }
        }

        /// <summary>
        /// For a URL ending in /setup.msi, the result is INSTALL_ROOT combined with setup.msi.
        /// </summary>
        private string GetDownloadFilePath(string versionLatestUrl)
        {
            var fileName = Path.GetFileName(versionLatestUrl);
            return Path.Combine(ConstFolders.INSTALL_ROOT, fileName);
        }

        private async Task<string> StartDownload(string fileDownloadUrl, string fileSavePath)
        {
            SetStatus(UpdateStatusEnum.Downloading);
            var actionDownload = new DownloadService(fileDownloadUrl, fileSavePath, null);
            // Set before awaiting, so a Cancel during the download reaches this download.
            serviceCancellable = actionDownload;
            return await actionDownload.StartDownloadAsync();
        }
    }
}
