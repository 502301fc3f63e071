/*
 * Reports whether a connector is already running by checking that the stored connect status value
 * equals 1. Any other value, including whatever comes back when the key is unset, means not
 * running.
 */
using draterex.connect.constants;
using draterex.core.services.logging;
using draterex.infra.services.reg;

namespace draterex.connect.service.reg
{
    public static class RegConnectorRunningService
    {
        public static bool IsConnectorRunning()
        {
            Log.Debug("Checking for running connector...", nameof(IsConnectorRunning));
            if (RegLandera.GetValueInt(ConstReg.VALUE_CONNECT_STATUS) == 1)
            {
                Log.Debug("Connect is already running...", nameof(IsConnectorRunning));
                return true;
            }

            return false;
        }
    }
}
