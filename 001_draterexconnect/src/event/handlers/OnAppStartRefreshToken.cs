/*
 * On startup, uses the stored refresh token to refresh the access token when it has expired or
 * will expire soon; otherwise it only logs the remaining lifetime. If either token is missing, the
 * handler ends without logging. A failed refresh is logged as a warning, and any exception is
 * caught and logged, so startup gets no error from here.
 */
using draterex.infra.services.logging;
using draterex.infra.services.api;
using draterex.infra.services.reg;
using System;
using System.Threading.Tasks;

namespace draterex.connect.@event.handlers
{
    internal class OnAppStartRefreshToken : IOnAppStartedHandler
    {
        public async Task RunOnAppStart()
        {
            Log.Info("OnAppStartRefreshToken: Checking token status on app startup...");

            try
            {
                string accessToken = RegLanderaAuth.Token;
                string refreshToken = RegLanderaAuth.TokenRefresh;

                // No token exists, skip refresh
                if ( string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(refreshToken) )
                {
                    return;
                }

                // Check if token is expired or expiring soon
                if ( TokenManager.IsTokenExpired() || TokenManager.IsTokenExpiringSoon() )
                {
                    var timeRemaining = TokenManager.GetTimeUntilExpiration();
                    Log.Debug($"Token expired or expiring soon (remaining: {timeRemaining.TotalSeconds:F0}s). Attempting refresh...");

                    var result = await ApiClient.RefreshTokenAsync(refreshToken);

                    if ( result )
                    {
                        Log.Info("Token successfully refreshed on app startup");
                    }
                    else
                    {
                        Log.Warning("Token refresh failed on app startup. User may need to re-login.");
                    }

                    // This return keeps the valid-token log below from running after a refresh
                    // attempt.
                    return;
                }

                {
                    var timeRemaining = TokenManager.GetTimeUntilExpiration();
                    Log.Debug($"Token is valid. Time until expiration: {timeRemaining.TotalMinutes:F1} minutes");
                }

            }
            catch ( Exception ex )
            {
                Log.Error("Error during token refresh on app startup", ex);
            }
        }
    }
}
