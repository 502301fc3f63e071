/*
 * Runs a Windows Installer package through msiexec, either with a basic visible UI and no waiting,
 * or silently in the background with the exit code turned into a result. Both paths first check
 * that the file exists. The silent path waits for msiexec on a pool thread, then completes a
 * TaskCompletionSource: 0 gives OK, 1602 gives CANCELLED, and any other code or launch failure
 * faults the task.
 */
using System;
using System.Threading.Tasks;
using draterex.core.services.logging;
using System.Diagnostics;
using System.ComponentModel.Composition;
using System.IO;

namespace draterex.core.version.install
{
    internal interface IAppInstallService
    {
        void StartMsi( string installerFilePath );
        Task<InstallationResult> StartMsiSilentAsync( string installerFilePath );
    }

    [Export(typeof(IAppInstallService))]
    class AppInstallService : IAppInstallService
    {
        private void CheckFilePath( string filePath )
        {
            if ( !File.Exists( filePath ) )
            {
                throw new Exception( $"Installer file does not exist: {filePath}" );
            }
        }

        public Task<InstallationResult> StartMsiSilentAsync( string installerFilePath )
        {
            // The check runs before Task.Run, so a missing file throws from the call itself rather
            // than faulting the returned task.
            CheckFilePath( installerFilePath );
            // Task.Run unwraps the inner task, and StartInstaller blocks until msiexec exits, so
            // the source is already complete when its task is returned.
            return Task.Run( () =>
            {
                TaskCompletionSource<InstallationResult> tcs = new TaskCompletionSource<InstallationResult>();
                StartInstaller( tcs, installerFilePath );
                return tcs.Task;
            } );
        }

        public void StartMsi( string installerFilePath )
        {
            CheckFilePath( installerFilePath );
            using ( Process p = new Process() )
            {
                try
                {
                    p.StartInfo.FileName = "msiexec";
                    // The /qb! switch shows basic progress without a cancel button. The process is
                    // never waited on, and disposing the Process object only releases its handle.
                    p.StartInfo.Arguments = $"/i \"{installerFilePath}\" /qb!";
                    p.Start();
                }
                catch ( Exception ex )
                {
                    // A launch failure is only logged, so the caller gets no sign of it.
                    Log.Error( ex );
                }
            }
        }

        private void StartInstaller( TaskCompletionSource<InstallationResult> tcs, string installerFilePath )
        {
            using ( Process p = new Process() )
            {
                try
                {
                    p.StartInfo.FileName = "msiexec";
                    // REBOOT=ReallySuppress stops the installer from restarting the machine, and
                    // /qn hides all installer UI.
                    p.StartInfo.Arguments = $"/i \"{installerFilePath}\" REBOOT=ReallySuppress /qn";
                    p.Start();
                    p.WaitForExit();
                    switch ( p.ExitCode )
                    {
                        case 0:
                            Log.Info( "StartInstaller returned 0", "StartInstaller" );
                            tcs.TrySetResult( new InstallationResult() { Status = InstallationStatus.OK } );
                            break;

                        // 1602 is the Windows Installer code for an installation the user
                        // cancelled.
                        case 1602:
                            Log.Info( "StartInstaller returned Cancelled", "StartInstaller" );
                            tcs.TrySetResult( new InstallationResult() { Status = InstallationStatus.CANCELLED } );
                            break;

                        default:
                            Log.Info( $"StartInstaller returned {p.ExitCode}", "StartInstaller" );
                            // Any other code faults the task, including nonzero codes that still
                            // report a finished install.
                            tcs.TrySetException( new Exception( $"Non zero error code {p.ExitCode} recieved during installation.\r\nWhile that constitutes an error, update may still have succeeded. \r\nPlease reload application and check." ) );
                            break;
                    }
                }
                catch ( Exception ex )
                {
                    tcs.TrySetException( ex );
                }
            }
        }
    }

    enum InstallationStatus
    {
        OK,
        CANCELLED,
        ERROR
    }

    class InstallationResult
    {
        public InstallationStatus Status { get; set; }
        public string Message { get; set; }
    }
}
