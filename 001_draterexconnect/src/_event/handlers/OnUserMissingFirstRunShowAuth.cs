/*
 * When no user is loaded and the stored FirstRun value is 1, clears the flag and triggers the
 * login click on the container's UserLoginCommand.
 */
using draterex.connect.ui.commands;
using draterex.core;
using draterex.core.account.contracts;
using draterex.core.account.events;
using draterex.core.services.reg;
using System.ComponentModel.Composition;

namespace draterex.connect._event.handlers
{
    [Export] class OnUserMissingFirstRunShowAuth : IOnUserLoaded
    {
        const string VALUE_FIRST_RUN = "FirstRun";

        public void OnUserLoaded(UserInfo user)
        {
            if (user != null || RegLandera.GetValueInt(VALUE_FIRST_RUN) != 1)
                return;

            // The flag is reset before login opens, so later null-user events never reopen it,
            // even if this attempt fails.
            RegLandera.SetValue(0, VALUE_FIRST_RUN, null);

            var loginCommand = AppContainer.Get<UserLoginCommand>();
            loginCommand.LoginAction_Click(this, null);
        }
    }
}
