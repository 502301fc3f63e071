/*
 * Writes the serialized user profile to the registry, encrypted with CryptoService's secret. An
 * empty value is written as a plain empty string, so clearing works even when no token is stored.
 */
using draterex.core.account.contracts;
using draterex.infra.services.reg;
using draterex.utils.text;

namespace draterex.core.account
{
    public static class RegUserProfileService
    {
        public static void SetUserProfile(string value)
        {
            if (value.IsEmpty())
                RegLandera.SetValue("", UserConsts.VALUE_AUTH_USER_PROFILE);
            else
            {
                var encrypted = CryptoService.EncryptData(value);
                RegLandera.SetValue(encrypted, UserConsts.VALUE_AUTH_USER_PROFILE);
            }
        }
    }

}
