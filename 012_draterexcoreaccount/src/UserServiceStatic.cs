/*
 * Reads the encrypted profile from the registry, decrypts it with CryptoService's secret and
 * deserializes it into a UserInfo. Any failure yields null instead of an exception.
 */
using draterex.core.account.contracts;
using draterex.core.account.events;
using draterex.core.services.logging;
using draterex.infra.services.reg;
using draterex.utils.serialization;
using draterex.utils.text;
using System.ComponentModel.Composition;
using System.Linq;

namespace draterex.core.account
{
    public static class UserServiceStatic
    {
        /// <summary>
        /// Возвращает объект локального пользотеля из регистра.
        /// </summary>
        /// <returns></returns>
        public static UserInfo GetLoggedInUser()
        {
            Log.Debug("Load user from reg...");
            UserInfo user;
            try
            {
                var value = RegLandera.GetValueString(UserConsts.VALUE_AUTH_USER_PROFILE);
                // An empty value becomes an exception only so it reaches the shared catch, which
                // logs it and returns null.
                if (value.IsEmpty())
                    throw new System.Exception("User profile is missing.");

                // Throws when no token is stored.
                var js = CryptoService.DecryptData(value);
                user = JsonUtils.DeserializeJsonString<UserInfo>(js);
                Log.Debug("User loaded");
            }
            catch (System.Exception x)
            {
                Log.Error(x, false);
                user = null;
            }

            return user;
        }

    }
}
