/*
 * Types and registry value names used by the login flow. The login response is deserialized into
 * AuthResult: the token, the refresh token and the token's lifetime in seconds.
 */
using System;

namespace draterex.core.account.contracts
{
    class AuthCredentials
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public DateTimeOffset LoginDate { get; set; }
        public DateTimeOffset ExpriresInMinutes { get; set; }
    }

    class AuthResult
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public int ExpiresIn { get; set; }
    }

    static class AuthConstants
    {
        public const string VALUE_AUTH_TOKEN_REFRESH = "Auth2";

        public const string VALUE_AUTH_USER_EMAIL_LAST = "Auth4";
    }
}
