/*
 * A startup hook that launches the connector executable unless the registry reports that it is
 * already running. Development builds look in the adjusted debug build folder; other builds look
 * in the install folder.
 */
using draterex.connect.service.reg;
using draterex.infra.constants;
using draterex.core.services.logging;
using draterex.mso.host;
using draterex.utils.procs;
using System;
using System.IO;

namespace draterex.server.services;

internal class StartConnector : IRunOnStarted
{
    
    public void RunOnStarted()
    {
        var isConnectinRunning = RegConnectorRunningService.IsConnectorRunning();

        if (isConnectinRunning)
            return;

        string dir = ConstEnv.IsDevApp
                            ? ConstFolders.BUILD_DEBUG.Replace("draterex.connect.server", "draterex.connect.app")
                            : ConstFolders.INSTALL_APP;

        string connectPath = Path.Combine(dir, "landera.exe");

        // A missing executable is only logged at debug level and is not treated as an error.
        if (!File.Exists(connectPath))
        {
            Log.Debug("connectPath not found: " + connectPath);
            return;
        }

        Log.Debug("connectPath ok: " + connectPath);

        try
        {
            // A launch failure is logged here and not passed to the caller.
            UtilsProcs.StartShellExecute(connectPath);
        }
        catch (Exception ex)
        {
            Log.Error(ex);
        }
    }
}
