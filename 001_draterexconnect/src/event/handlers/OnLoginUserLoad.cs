/*
 * Reloads the user through the imported user service whenever the login handler runs.
 */
using draterex.core.account;
using draterex.core.account.events;
using draterex.core.services.logging;
using System.ComponentModel.Composition;

namespace draterex.connect.@event.handlers
{
    class OnLoginUserLoad : IOnAuthLoginHandler
    {
        /// <summary>
        /// MEF fills this property during composition; before that it stays null.
        /// </summary>
        [Import] IUserService UserService { get; set; }

        public void RunOnUserLogin()
        {
            // Adds a note to the message when the service or its ToString result is null.
            Log.Debug("IOnAuthLoginHandler: Reloading user....." + (UserService?.ToString() == null ? "UserService is null" : ""), nameof(RunOnUserLogin));
            UserService.ReloadUser();
        }
    }
}
