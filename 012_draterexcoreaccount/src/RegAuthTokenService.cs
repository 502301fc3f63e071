/*
 * Exposes the auth token and refresh token as registry values through RegLandera. They are stored
 * exactly as given, without CryptoService.
 */
using draterex.core.account.contracts;
using draterex.infra.services.reg;

namespace draterex.core.account
{
    public static class RegAuthTokenService
    {
        public static string Token
        {
            get => RegLandera.GetValueString(UserConsts.VALUE_AUTH_TOKEN);
            // Assigning an empty string is how logout and failed logins clear the token.
            set => RegLandera.SetValue(value, UserConsts.VALUE_AUTH_TOKEN);
        }

        public static string TokenRefresh
        {
            get => RegLandera.GetValueString(AuthConstants.VALUE_AUTH_TOKEN_REFRESH);
            set => RegLandera.SetValue(value, AuthConstants.VALUE_AUTH_TOKEN_REFRESH);
        }
    }
}
