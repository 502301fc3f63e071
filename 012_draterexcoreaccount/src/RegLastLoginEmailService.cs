/*
 * Stores the last email that signed in, encrypted with the Windows user name as the secret.
 * Because of that secret, it survives logout and token changes and can prefill the login form. The
 * decrypted value is cached in a static field after the first read.
 */
using draterex.core.account.contracts;
using draterex.infra.services.reg;
using draterex.utils.text;
using draterex.utils.windows;
using System;

namespace draterex.core.account
{
    public static class RegLastLoginEmailService
    {
        private static string _lastLoginEmail;

        public static string LastLoginEmail
        {
            get
            {
                if (_lastLoginEmail == null)
                {
                    var encrypted = RegLandera.GetValueString(AuthConstants.VALUE_AUTH_USER_EMAIL_LAST);
                    // When nothing is stored, the cache stays null, so later reads check the
                    // registry again.
                    if (encrypted.HasValue())
                    {
                        try
                        {
                            _lastLoginEmail = CryptoService.DecryptData(encrypted, UtilsUser.GetWindowsUser());
                        }
                        catch (Exception)
                        {
                            // Unreadable data is overwritten with an encrypted empty string, and
                            // the setter also caches that empty value.
                            LastLoginEmail = string.Empty;
                        }
                    }

                }
                return _lastLoginEmail;
            }
            set
            {
                var encrypted = CryptoService.EncryptData(value, UtilsUser.GetWindowsUser());
                RegLandera.SetValue(encrypted, AuthConstants.VALUE_AUTH_USER_EMAIL_LAST);
                _lastLoginEmail = value;
            }
        }
    }
}
