/*
 * At startup, reads the stored user profile and broadcasts it, possibly null, through OnUserLoaded
 * so every IOnUserLoaded handler updates for it. The user service does both, and keeps its User in
 * step with what was broadcast.
 */
using draterex.core.account;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace draterex.connect.@event.handlers
{
    internal class OnAppStartLoadUser : IOnAppStartedHandler
    {
        [Import] private IUserService userService { get; set; }

        public Task RunOnAppStart()
        {
            // Logs how many OnUserLoaded handlers ran.
            userService.ReloadUser();

            return Task.CompletedTask;
        }

    }

}
