/*
 * At app start, calls ReloadUser on the imported IUserService synchronously, then returns an
 * already completed Task.
 */
using draterex.core.account;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace draterex.connect._event.handlers
{
    class OnAppStartUserLoad : IOnAppStartedHandler
    {
        [Import] private IUserService userService;

        public Task RunOnAppStart()
        {
            userService.ReloadUser();
            return Task.CompletedTask;
        }

    }
}
