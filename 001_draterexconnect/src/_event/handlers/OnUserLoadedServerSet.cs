/*
 * Keeps the server registration in step with the signed-in user. A null user removes the
 * registered server; a loaded user has the hosts used by their packages fetched and passed to
 * ServerRegService.AddServer.
 */
using draterex.core.account.contracts;
using draterex.core.account.events;
using draterex.core.package.packages_list;
using draterex.core.services.logging;
using draterex.core.version.register;
using System.ComponentModel.Composition;

namespace draterex.connect._event.handlers
{
    class OnUserLoadedServerSet : IOnUserLoaded
    {
        [Import] IPackagesGetService PackagesService { get; set; }

        public async void OnUserLoaded(UserInfo user)
        {
            if (user == null)
            {
                Log.Debug($"Server register cleanup (on auth missing)...", nameof(OnUserLoaded));
                ServerRegService.RemoveServer();
                return;
            }

            Log.Debug($"On User Loaded: Server register started...", nameof(OnUserLoaded));
            // Registration waits on this fetch, so AddServer runs only after the hosts list
            // arrives.
            var hosts = await PackagesService.GetUsedHosts();
            ServerRegService.AddServer(hosts);
            Log.Debug($"On User Loaded: Server register completed.", nameof(OnUserLoaded));
        }
    }
}
