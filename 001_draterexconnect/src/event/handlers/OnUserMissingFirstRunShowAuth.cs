/*
 * When no user is loaded, opens the login window once, on the first run only.
 */
using draterex.infra;
using draterex.infra.services.reg;
using System.ComponentModel.Composition;
using draterex.core.account.contracts;
using draterex.connect.ui.commands;

namespace draterex.connect.@event.handlers
{
    [Export]
    internal class OnUserMissingFirstRunShowAuth : draterex.core.account.events.IOnUserLoaded
    {
        private const string VALUE_FIRST_RUN = "FirstRun";

        public void OnUserLoaded(UserInfo user)
        {
            if ( user != null )
                return;

            // The fallback is -1, so only a stored 1 triggers login. The flag is reset to 0 before
            // the window opens, so later loads skip it.
            var firstRun = RegLandera.GetValueInt(VALUE_FIRST_RUN, null, -1);
            if ( firstRun == 1 )
            {
                RegLandera.SetValue(0, VALUE_FIRST_RUN);
                // Taking the command from the container makes the login go through the same click
                // path as the tray item, including disabling it.
                var cmdLogin = AppContainer.Get<UserLoginCommand>();
                cmdLogin.LoginAction_Click(this, null);
            }
        }

    }
}
