/*
 * Installs one package in three steps: download, extract, then register it in the registry,
 * raising a status event before each step so a listener can follow progress. Cancel can be called
 * while an install runs. It cancels the running download service and sets Cancelled, which the
 * install checks after the download and after extraction. Any failure sets Error, unless the
 * install was cancelled, and is logged and rethrown. Status and the current cancellable are single
 * fields shared by every call.
 */
using draterex.infra.contracts;
using draterex.infra.services.logging;
using draterex.pm.package.package_install;
using draterex.pm.package.package_pull.contracts;
using draterex.pm.package.packages_list.contracts;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace draterex.pm.package.package_pull
{
    [Export]
    public class PackageInstallService
    {
        [Import] private PackageDownloadService packageDownloadService { get; set; }

        [Import] private PackageExtractService packageExtractService { get; set; }

        /// <summary>
        /// Set only while PackageInstall runs, so Cancel can forward to the download service; when
        /// it is null, Cancel only changes the status.
        /// </summary>
        private IServiceCancellable serviceCancellable = null;

        public UpdateStatusEnum Status { get; private set; }
        public event EventHandler<UpdateStatusEventArgs> AddinUpdateStatusHandler;

        public async Task PackageInstall(string userId, Package package)
        {
            try
            {
                // Download; Cancel stops it, and a cancelled install stops before its next step
                serviceCancellable = packageDownloadService;
                SetStatus(UpdateStatusEnum.Downloading);
                var downloadedFilePath = await packageDownloadService.PackageDownload(package.Id, package.Version);
                // A Cancel during the download has set Cancelled, so throwing here skips
                // extraction and goes to the catch, which keeps that status.
                if (Status == UpdateStatusEnum.Cancelled) throw new OperationCanceledException();

                // Extract
                SetStatus(UpdateStatusEnum.Extracting);
                var extractFolder = packageExtractService.PackageExtract(downloadedFilePath, package.Id, true);
                if (Status == UpdateStatusEnum.Cancelled) throw new OperationCanceledException();

                // Install
                SetStatus(UpdateStatusEnum.Installing);
                PackageRegService.RegisterAddin(userId, package, extractFolder);

                // Completed
                SetStatus(UpdateStatusEnum.Completed);
            }
            catch (Exception e)
            {
                // A cancelled install keeps its Cancelled status instead of being reported as
                // Error; for any other failure, its message goes to listeners.
                if (Status != UpdateStatusEnum.Cancelled) SetStatus(UpdateStatusEnum.Error, e.Message);
                Log.Error(e);
                // Rethrown so the caller sees the failure; the sync loop, for one, does not count
                // such a package.
                throw;
            }
            finally
            {
                // Cleared in every outcome, so a later Cancel does not reach a download service
                // that has already finished.
                serviceCancellable = null;
            }
        }

        public void Cancel()
        {
            try
            {
                serviceCancellable?.Cancel();
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            // Set even when no install is running; the next PackageInstall replaces it with
            // Downloading.
            SetStatus(UpdateStatusEnum.Cancelled);
        }

        /// <summary>
        /// Listeners are called synchronously on the thread that changes the status, before the
        /// install goes on.
        /// </summary>
        private void SetStatus(UpdateStatusEnum status, string error = null)
        {
            Status = status;
            AddinUpdateStatusHandler?.Invoke(this, new UpdateStatusEventArgs { UpdateStatus = status, Error = error });
        }
    }
}
