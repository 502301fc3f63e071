/*
 * On app shutdown, stores 0 under the ConnectStatus key, replacing any earlier running status of
 * 1.
 */
using draterex.infra.services.reg;

namespace draterex.connect.@event.handlers
{
    class OnAppShutdown : IOnAppShutdownHandler
    {
        public void RunOnAppShutdown()
        {
            RegLandera.SetValue(0, contracts.ConstConnectReg.VALUE_CONNECT_STATUS, null);
        }
    }
}
