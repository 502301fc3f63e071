/*
 * At startup, reads the stored user profile and broadcasts it, possibly null, through OnUserLoaded
 * so every IOnUserLoaded handler updates for it.
 */
using draterex.infra.services.logging;
using draterex.pm.account.user_profile;
using System.Threading.Tasks;

namespace draterex.connect.@event.handlers
{
    internal class OnAppStartLoadUser : IOnAppStartedHandler
    {

        public Task RunOnAppStart()
        {
            var user = UserProfileRegService.GetUserProfile();

            // The return value is only logged.
            var handlers = draterex.pm.account._events.OnUserLoaded.Emit(user);
            Log.Debug("OnUserLoaded handlers fired..." + handlers);

            return Task.CompletedTask;
        }

    }

}
