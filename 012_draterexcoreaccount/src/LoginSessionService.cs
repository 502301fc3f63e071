/*
 * Records the token that was current at the last user load. It reports whether the registry token
 * still matches, which shows whether a login or logout has happened since.
 */
using draterex.core.account.contracts;
using draterex.core.account.events;
using System.ComponentModel.Composition;

namespace draterex.core.account
{

    [Export]
    public class LoginSessionService: IOnUserLoaded
    {
        string lastTokenValue;

        public void OnUserLoaded(UserInfo user)
        {
            lastTokenValue = RegAuthTokenService.Token;
        }

        public bool IsSessionValid()
        {
            return RegAuthTokenService.Token == lastTokenValue;
        }
    }

}
