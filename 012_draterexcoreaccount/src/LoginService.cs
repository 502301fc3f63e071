/*
 * Signs a user in against the web service and saves the session. The trimmed credentials are
 * posted as JSON and the returned token, refresh token and expiry are written to the registry.
 * The profile is then fetched with that token and stored encrypted (CryptoService). The last email
 * is saved and login handlers are notified only after both steps succeed, and any failure clears
 * all stored auth data. Logout clears the same data and has the user service re-read the
 * now-empty profile.
 */
using draterex.core.account.contracts;
using draterex.core.account.events;
using draterex.core.services.api;
using draterex.core.services.logging;
using draterex.utils.serialization;
using draterex.utils.text;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.Composition;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace draterex.core.account
{
    [Export(typeof(ILoginService))]
    public class LoginService : ILoginService
    {
        [Import] IUserService userService;

        public async Task LoginAsync(string email, string password)
        {
            JObject jcreds = new JObject(
                new JProperty("email", email.Trim()),
                new JProperty("password", password.Trim()));

            var payload = new StringContent(
                jcreds.ToString(),
                Encoding.UTF8,
                "application/json");

            var result = await ApiClient
                .PostAsync<AuthResult>
                ("auth/login", payload, token: null);

            // An empty token is rejected before anything is written, so the registry keeps its
            // previous values.
            if (result.Token.IsEmpty())
                throw new Exception("token empty");
            

            // This must come before LoadAndSaveUser, because the profile request reads the token
            // back from the registry and the profile is encrypted only while a token is stored.
            RegAuthTokenService.Token = result.Token;
            RegAuthTokenService.TokenRefresh = result.RefreshToken;
            draterex.infra.services.api.TokenManager.SetTokenExpiration(result.ExpiresIn);

            try
            {
                // cache a user copy locally (in registry)
                await LoadAndSaveUser();

                RegLastLoginEmailService.LastLoginEmail = email;

                //notifying all IOnUserLogin that we're ready to go
                IOnUserLogin.Emit();
            }
            catch (Exception)
            {
                // Clears the token, refresh token and profile so a half-finished login leaves
                // nothing behind, then rethrows so the caller can show the error.
                RemoveAuth();
                throw;
            }
        }

        private async Task LoadAndSaveUser()
        {
            Log.Debug("User loading from api...");
            var token = RegAuthTokenService.Token;
            var userInfo = await ApiClient.GetAsync<UserInfo>("user/profile", token);
            // Serialized to indented JSON and then encrypted by RegUserProfileService.
            RegUserProfileService.SetUserProfile(userInfo.SerializeToJson(true));
        }


        private void RemoveAuth()
        {
            // The token is cleared before the profile. This order works because the empty-profile
            // path never derives a secret.
            RegAuthTokenService.Token = "";
            RegAuthTokenService.TokenRefresh = "";
            draterex.infra.services.api.TokenManager.ClearTokenExpiration();

            RegUserProfileService.SetUserProfile("");
        }

        public void Logout()
        {
            try
            {
                RemoveAuth();
                // With the profile empty, the reload yields a null user and passes null to every
                // IOnUserLoaded handler.
                userService.ReloadUser();
            }
            finally
            {

            }
        }
    }

}
