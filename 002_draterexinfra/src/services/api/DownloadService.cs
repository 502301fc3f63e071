/*
 * Downloads one URL to a file path with WebClient and exposes the outcome as a task.
 * StartDownloadAsync creates a TaskCompletionSource and starts the asynchronous download.
 * WebClient's completion event then settles that source with the file path or an error, and Cancel
 * stops the client and cancels the task. The partial file is deleted on failure or cancellation.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using draterex.infra.contracts;

namespace draterex.infra.services.api
{
	public class DownloadService : IServiceCancellable, IDisposable
	{
		private readonly string fileDownloadUrl;

		private readonly string fileTargetPath;

		private readonly Action<int> onProgressChanged;

		private WebClient webClient;

		/// <summary>
		/// Created per StartDownloadAsync call. Cancel, StartDownload and Completed all settle it
		/// with TrySet methods, so the first one wins and later ones are ignored.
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
			// Before a download starts, or after CleanUp has released the client, Cancel does
			// nothing.
			if (webClient == null)
			{
				return;
			}

			try
			{
				webClient.CancelAsync();
			}
			catch (Exception e)
			{
				logging.Log.Error(e);
			}
			finally
			{
				tcs.TrySetCanceled();
			}
		}

		public Task<string> StartDownloadAsync()
		{
			// Task.Run unwraps the returned inner task, so the caller awaits the download's own
			// result rather than just its start.
			return Task.Run<string>(delegate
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
				string directoryName = Path.GetDirectoryName(fileTargetPath);
				if (!Directory.Exists(directoryName))
				{
					Directory.CreateDirectory(directoryName);
				}

				webClient = new WebClient();
				webClient.DownloadFileCompleted += Completed;
				if (onProgressChanged != null)
				{
					webClient.DownloadProgressChanged += ProgressChanged;
				}
				// Returns at once; the file is written in the background and Completed fires when
				// the transfer ends.
				webClient.DownloadFileAsync(new Uri(this.fileDownloadUrl), fileTargetPath);
			}
			catch (Exception exc)
			{
				logging.Log.Error(exc);
				CleanUp(removeDownload: true);
				tcs.TrySetException(exc);
			}
		}

		private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			if (onProgressChanged == null)
			{
				return;
			}

			onProgressChanged(e.ProgressPercentage);
		}

		private void Completed(object sender, AsyncCompletedEventArgs e)
		{
			// On cancellation the task was already cancelled by Cancel, so only the partial file
			// is removed here.
			if (e.Cancelled)
			{
				CleanUp(removeDownload: true);
			}
			else if (e.Error != null)
			{
				CleanUp(removeDownload: true);
				tcs.TrySetException(e.Error);
			}
			else
			{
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
			catch (Exception e)
			{
				logging.Log.Error(e);
			}
		}

		public void Dispose()
		{
			// Only logs; the WebClient itself is released by CleanUp when the download ends.
			logging.Log.Info("DownloadService disposed..");
		}
	}
}
