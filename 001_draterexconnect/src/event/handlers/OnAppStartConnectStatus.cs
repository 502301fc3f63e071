/*
 * Marks Connect as running (ConnectStatus = 1), which the Office add-in reads before it starts
 * Connect; OnAppShutdown sets it back to 0.
 */
using draterex.infra.services.reg;
using System.Threading.Tasks;

namespace draterex.connect.@event.handlers
{
    internal class OnAppStartConnectStatus : IOnAppStartedHandler
    {
        public Task RunOnAppStart()
        {
            RegLandera.SetValue(1, contracts.ConstConnectReg.VALUE_CONNECT_STATUS, null);
            return Task.CompletedTask;
        }
    }
}
