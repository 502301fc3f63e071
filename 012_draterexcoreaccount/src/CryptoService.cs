/*
 * Encrypts and decrypts strings through CryptoExtensions, using either a caller-supplied secret or
 * one derived from the stored auth token and the Windows user. Because the derived secret depends
 * on the current token, data encrypted with it can be read back only while that same token is in
 * the registry. Callers whose data must outlive a token change pass their own secret.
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

            var osUser = UtilsUser.GetWindowsUser();
            // Takes the last 15 characters of the token in reverse order and appends the Windows
            // user name. For example, a token ending in "KLMN" gives a secret starting "NMLK". A
            // token shorter than 15 characters is used whole, reversed.
            return $"{new string(token.Reverse().Take(15).ToArray())}{osUser}";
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
