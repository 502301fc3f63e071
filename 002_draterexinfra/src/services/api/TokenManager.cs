using draterex.infra.services.reg;
using System;

namespace draterex.infra.services.api
{
    /// <summary>
    /// Manages token operations including expiration checking and validation
    /// </summary>
    public static class TokenManager
    {
        #region Constants
        /// <summary>
        /// With 300, a token that expires at 12:10:00 UTC counts as expiring soon from 12:05:00
        /// onwards.
        /// </summary>
        private const int DEFAULT_BUFFER_SECONDS = 300; // 5 minutes buffer before expiration
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets a default token expiration time
        /// </summary>
        /// <param name="expiresInSeconds">Token expiration time in seconds</param>
        public static void SetTokenExpiration(int expiresInSeconds)
        {
            // Zero or negative lifetimes leave the previously stored expiry unchanged.
            if (expiresInSeconds <= 0)
            {
                logging.Log.Warning($"Invalid expiresIn value: {expiresInSeconds}");
                return;
            }

            // Stored in UTC. Every comparison in this class also uses UtcNow, so local time zone
            // changes have no effect.
            DateTime expirationTime = DateTime.UtcNow.AddSeconds(expiresInSeconds);
            RegLanderaAuth.TokenExpiresAt = expirationTime;
            
            logging.Log.Debug($"Token expiration set to: {expirationTime:u} ({expiresInSeconds}s from now)");
        }

        /// <summary>
        /// Checks if the current token is about to expire or has expired
        /// </summary>
        /// <param name="bufferSeconds">Buffer time in seconds to check before actual expiration</param>
        /// <returns>True if token is expired or will expire within buffer time</returns>
        public static bool IsTokenExpiringSoon(int bufferSeconds = DEFAULT_BUFFER_SECONDS)
        {
            DateTime tokenExpiresAt = RegLanderaAuth.TokenExpiresAt;
            
            // If no expiration time is set, assume token doesn't expire
            if (tokenExpiresAt == DateTime.MinValue)
                return false;

            DateTime bufferTime = DateTime.UtcNow.AddSeconds(bufferSeconds);
            // Inclusive: a token that expires exactly at now plus buffer already counts as
            // expiring.
            bool expiringSoon = bufferTime >= tokenExpiresAt;
            
            if (expiringSoon)
            {
                var timeUntilExpiration = tokenExpiresAt - DateTime.UtcNow;
                logging.Log.Debug($"Token expiring soon. Time remaining: {timeUntilExpiration.TotalSeconds:F0}s");
            }
            
            return expiringSoon;
        }

        /// <summary>
        /// Checks if the current token has actually expired
        /// </summary>
        /// <returns>True if token has expired</returns>
        public static bool IsTokenExpired()
        {
            DateTime tokenExpiresAt = RegLanderaAuth.TokenExpiresAt;
            
            if (tokenExpiresAt == DateTime.MinValue)
                return false;

            bool expired = DateTime.UtcNow >= tokenExpiresAt;
            
            if (expired)
            {
                logging.Log.Debug("Token has expired");
            }
            
            return expired;
        }

        /// <summary>
        /// Clears the token expiration time
        /// </summary>
        public static void ClearTokenExpiration()
        {
            RegLanderaAuth.TokenExpiresAt = DateTime.MinValue;
            logging.Log.Debug("Token expiration cleared");
        }

        /// <summary>
        /// Gets the time remaining until token expiration
        /// </summary>
        /// <returns>TimeSpan until expiration, or TimeSpan.Zero if no expiration set or already expired</returns>
        public static TimeSpan GetTimeUntilExpiration()
        {
            DateTime tokenExpiresAt = RegLanderaAuth.TokenExpiresAt;
            
            if (tokenExpiresAt == DateTime.MinValue)
                return TimeSpan.Zero;

            TimeSpan remaining = tokenExpiresAt - DateTime.UtcNow;
            // Clamped, so callers never get a negative span for a token that has already expired.
            return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
        }
        #endregion
    }
}
