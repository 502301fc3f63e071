/*
 * On each user load, registers the Office add-in for the hosts of the user's packages, which it
 * gets from the imported PackagesRemoteService; a null user removes the registration.
 */
using draterex.infra.constants;
using draterex.infra.services.api;
using draterex.infra.services.logging;
using draterex.core.account.contracts;
using draterex.pm.package.packages_remote;
using draterex.pm.version.register;
using System.ComponentModel.Composition;

namespace draterex.connect.@event.handlers
{
    internal class OnUserLoadedServerSet : draterex.core.account.events.IOnUserLoaded
    {
        /// <summary>
        /// The container sets this when the part is composed; it is null before that.
        /// </summary>
        [Import] private PackagesRemoteService PackagesService { get; set; }

        public async void OnUserLoaded(UserInfo user)
        {
            if ( user == null )
            {
                Log.Debug("Server register cleanup (on auth missing)...");
                ServerRegService.RemoveServer();
                return;
            }

            Log.Debug("On User Loaded: Server register started...");
            var hosts = await PackagesService.GetUsedHosts();
            ServerRegService.AddServer(hosts);
            Log.Debug("On User Loaded: Server register completed.");
        }
    }
}
