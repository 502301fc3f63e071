/*
 * Runs a downloaded MSI through msiexec in one of two ways: with a basic visible UI and no
 * waiting, or silently while awaiting the exit code and mapping it to a result. Both ways first
 * check that the installer file exists, and throw before starting anything if it does not. The
 * silent way completes its task through a TaskCompletionSource that is filled from the process
 * outcome.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Threading.Tasks;
using draterex.infra.services.logging;
using System.IO;

namespace draterex.pm.version.install
{
    [Export(typeof(IAppInstallService))]
    class AppInstallService : IAppInstallService
    {
        private void CheckFilePath(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new Exception("Installer file does not exist: " + filePath);
            }
        }

        /// <summary>
        /// The missing-file check throws here, before any task exists, so callers see it directly
        /// rather than as a faulted task.
        /// </summary>
        public Task<InstallationResult> StartMsiSilentAsync(string installerFilePath)
        {
            CheckFilePath(installerFilePath);

            // Task.Run unwraps the returned task, and StartInstaller blocks on the installer, so
            // the source is already set by the time tcs.Task is returned.
            return Task.Run<InstallationResult>(() =>
            {
                var tcs = new TaskCompletionSource<InstallationResult>();
                StartInstaller(tcs, installerFilePath);
                return tcs.Task;
            });

        }

        public void StartMsi(string installerFilePath)
        {
            CheckFilePath(installerFilePath);
            using (var process = new Process())
            {
                try
                {
                    process.StartInfo.FileName = "msiexec";
                    // /qb! shows basic progress with the cancel button hidden; the process is not
                    // awaited, so this returns as soon as msiexec starts.
                    process.StartInfo.Arguments = "/i \"" + installerFilePath + "\" /qb!";
                    process.Start();
                }
                catch (Exception ex)
                {
                    // An installer that did not start is the caller's failure, not a started update.
                    Log.Error(ex);
                    throw;
                }

            }
        }

        private void StartInstaller(TaskCompletionSource<InstallationResult> tcs, string installerFilePath)
        {
            using (var process = new Process())
            {
                try
                {
                    process.StartInfo.FileName = "msiexec";
                    // /qn runs without any UI, and REBOOT=ReallySuppress keeps the installer from
                    // restarting the machine.
                    process.StartInfo.Arguments = "/i \"" + installerFilePath + "\" REBOOT=ReallySuppress /qn";
                    process.Start();
                    process.WaitForExit();

                    switch (process.ExitCode)
                    {
                        case 0:
                            Log.Info($"StartInstaller returned {process.ExitCode}");
                            tcs.TrySetResult(new InstallationResult()
                            {
                                Status = InstallationStatus.OK,
                            });
                            break;
                        // 1602 is the msiexec code for an install the user cancelled.
                        case 1602:
                            Log.Info("StartInstaller returned Cancelled");
                            tcs.TrySetResult(new InstallationResult()
                            {
                                Status = InstallationStatus.CANCELLED,
                            });
                            break;
                        // Every other code faults the task, though the message warns that the
                        // update may still have applied.
                        default:
                            Log.Info($"StartInstaller returned {process.ExitCode}");
                            tcs.TrySetException(new Exception($"Non zero error code {process.ExitCode} recieved during installation.\r\n" +
                                $"While that constitutes an error, update may still have succeeded. \r\nPlease reload application and check."));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    tcs.TrySetException(ex);
                }
            }
        }



    }
}
