/*
 * Encrypts and decrypts strings through CryptoExtensions, using either a caller-supplied secret or
 * the derived one: the Windows user, available only while an auth token is stored. The secret does
 * not depend on the token itself, so data encrypted with it outlives a token refresh.
 */
using draterex.utils.crypto;
using draterex.utils.text;
using draterex.utils.windows;
using System;
using System.Linq;

namespace draterex.core.account
{
    /// <summary>
    /// Template encryption service
    /// </summary>
    public static class CryptoService
    {
        /// <summary>
        /// Get crypto secret.
        /// </summary>
        /// <returns></returns>
        static string GetCryptoSecret()
        {
            // The token must already be in the registry. An empty token throws here, so every
            // encrypt or decrypt that uses the derived secret fails.
            var token = RegAuthTokenService.Token;
            if(token.IsEmpty())
                throw new Exception("User auth token is missing.");

            // The token is not part of the secret: a refresh replaces it, and the stored profile
            // must still decrypt afterwards.
            return UtilsUser.GetWindowsUser();
        }

        /// <summary>
        /// Encrypt data
        /// </summary>
        /// <param name="data">String to encrypt</param>
        /// <param name="secret">If provided, used as encryption secret. Otherwise, GetCryptoSecret() is called.</param>
        /// <returns></returns>
        public static string EncryptData(string data, string secret = null)
        {
            // Only null selects the derived secret.
            if (secret == null)
            {
                secret = GetCryptoSecret();
            }
            return CryptoExtensions.EncriptString(data, secret);
        }


        /// <summary>
        /// Decrypt encrypted string
        /// </summary>
        /// <param name="data">Encrypted string</param>
        /// <param name="secret">If provided, used as decryption secret. Otherwise,GetCryptoSecret() is called.</param>
        /// <returns></returns>
        public static string DecryptData(string data, string secret = null)
        {
            if (secret == null)
            {
                secret = GetCryptoSecret();
            }
            return CryptoExtensions.DecriptString(data, secret);
        }
    }
}
