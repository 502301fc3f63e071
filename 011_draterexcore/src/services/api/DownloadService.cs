/*
 * Downloads one URL to a file in the background and exposes the outcome as a task that yields the
 * target path. StartDownloadAsync creates the shared TaskCompletionSource and starts a WebClient
 * download. That task is then settled by the Completed callback, by the error path in
 * StartDownload, or by Cancel. Failed or cancelled downloads delete the target file, and progress
 * percentages go to an optional callback.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using draterex.infra.contracts;
using draterex.core.services.logging;

namespace draterex.core.services.api
{
    public class DownloadService : IServiceCancellable, IDisposable
    {
        private readonly string fileDownloadUrl;
        private readonly string fileTargetPath;
        private readonly Action<int> onProgressChanged;
        private WebClient webClient;
        /// <summary>
        /// Replaced on each StartDownloadAsync call. Cancel returns early while webClient is null,
        /// which is the case before a download starts and after CleanUp.
        /// </summary>
        private TaskCompletionSource<string> tcs;

        public string Error { get; private set; }

        public DownloadService(string fileDownloadUrl, string fileTargetPath, Action<int> onProgressChanged = null)
        {
            this.fileDownloadUrl = fileDownloadUrl;
            this.fileTargetPath = fileTargetPath;
            this.onProgressChanged = onProgressChanged;
        }

        public void Cancel()
        {
            if (webClient == null) return;
            try
            {
                try
                {
                    webClient.CancelAsync();
                }
                catch (Exception re)
                {
                    Log.Error(re);
                }
            }
            finally
            {
                // The task is marked cancelled in finally even if CancelAsync throws. The later
                // Completed callback with Cancelled set only cleans up, so the cancellation comes
                // from here.
                tcs.TrySetCanceled();
            }
        }

        public Task<string> StartDownloadAsync()
        {
            // Task.Run unwraps the inner task, so callers await the finished download and not just
            // its start. tcs is created before StartDownload can use it.
            return Task.Run(() =>
            {
                tcs = new TaskCompletionSource<string>();
                StartDownload();
                return tcs.Task;
            });
        }

        private void StartDownload()
        {
            try
            {
                // Missing parent folders are created first. A bare file name gives an empty folder
                // path, which makes CreateDirectory throw; that lands in the catch and faults the
                // task.
                var folderPath = Path.GetDirectoryName(fileTargetPath);
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                webClient = new WebClient();
                webClient.DownloadFileCompleted += Completed;
                if (onProgressChanged != null)
                {
                    webClient.DownloadProgressChanged += ProgressChanged;
                }
                webClient.DownloadFileAsync(new Uri(fileDownloadUrl), fileTargetPath);
            }
            catch (Exception ex)
            {
                // A setup error disposes the client, deletes any file already at the target path,
                // and faults the task with the original exception.
                Log.Error(ex);
                CleanUp(true);
                tcs.TrySetException(ex);
            }
        }

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (onProgressChanged == null) return;
            onProgressChanged.Invoke(e.ProgressPercentage);
        }

        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            // On success, the method still checks that the file exists before yielding its path.
            // On error, it faults the task with the WebClient's error.
            if (e.Cancelled)
            {
                CleanUp(true);
            }
            else if (e.Error != null)
            {
                CleanUp(true);
                tcs.TrySetException(e.Error);
            }
            else
            {
                // Cleanup without removal only disposes the WebClient, so the downloaded file is
                // kept.
                CleanUp();
                if (!File.Exists(fileTargetPath))
                {
                    tcs.TrySetException(new FileNotFoundException(fileTargetPath));
                }
                else
                {
                    tcs.TrySetResult(fileTargetPath);
                }
            }
        }

        /// <summary>
        /// Disposes and clears the WebClient and can also delete the target file. Errors are logged
        /// and swallowed, so the callers still go on to settle the task.
        /// </summary>
        private void CleanUp(bool removeDownload = false)
        {
            try
            {
                if (webClient != null)
                {
                    webClient.Dispose();
                    webClient = null;
                }
                if (removeDownload && File.Exists(fileTargetPath))
                {
                    File.Delete(fileTargetPath);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }


        /// <summary>
        /// Only writes a log line. Stopping and releasing the download are handled by Cancel and
        /// CleanUp.
        /// </summary>
        public void Dispose()
        {
            Log.Info("DownloadService disposed..");
        }
    }
}
