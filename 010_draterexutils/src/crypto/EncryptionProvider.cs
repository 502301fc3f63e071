/*
 * Helpers for symmetric string encryption and MD5 hashing. StringEncryptorFlood derives a 128-bit
 * key from a passphrase with PBKDF2 (Rfc2898DeriveBytes) over a new random salt. It encrypts the
 * UTF-8 text with Rijndael using a 128-bit block, CBC mode and PKCS7 padding, and returns Base64
 * of the salt, IV and ciphertext joined in that order. Decrypt splits that same layout apart, so
 * both methods must keep the same sizes and iteration count. The extension classes wrap these
 * calls and return MD5 digests as lowercase hex.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace draterex.utils.crypto {
    public static class CryptoExtensions {

        public static string EncriptString(this string data, string secret) {
            var enc = new StringEncryptorFlood();
            return  enc.Encrypt(data, secret);
        }

        /// <summary>
        /// Any exception from decoding or decrypting is turned into a null result instead of being
        /// passed on. Examples are text that is not valid Base64 or padding that fails its check.
        /// </summary>
        public static string DecriptString(this string data, string secret) {
            try {
                var enc = new StringEncryptorFlood();
                return enc.Decrypt(data,secret);
            } catch (Exception) {
                return null;
            }
        }

    }
    public static class HashExtensions {
        /// <summary>
        /// The 16-byte MD5 digest is written as two lowercase hex digits per byte, so the result is
        /// always 32 characters. The input bytes come from Encoding.Default, so the hash of
        /// non-ASCII text depends on that platform encoding.
        /// </summary>
        public static string GetHash(this string input) {
            using (var md5Hash = MD5.Create()) {
                var data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));
                var sb = new StringBuilder();
                for (var i = 0; i < data.Length; i++) {
                    sb.Append(data[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Gives the same 32-character hex string as GetHash, but joins the per-byte hex pairs with
        /// LINQ.
        /// </summary>
        public static string GetHashNew(this string input) {
            using (var md5Hash = MD5.Create()) {
                var data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input)).Select(b => b.ToString("x2"));
                return string.Join(string.Empty, data);
            }
        }
        
        /// <summary>
        /// Each descendant's Value already includes the text of its own descendants, so nested text
        /// is counted once for every descendant that encloses it. For
        /// &lt;a&gt;&lt;b&gt;&lt;c&gt;x&lt;/c&gt;&lt;/b&gt;&lt;/a&gt; the hashed string is "xx",
        /// once from b and once from c. Text placed directly in the root is not included, and an
        /// element with no child elements hashes the empty string.
        /// </summary>
        public static string GetHashFromValue(this XElement xel) {
            var fullContent = xel.Descendants().Select(d => d.Value).ToList();
            return GetHash(string.Join("", fullContent));
        }
    }

    public class StringEncryptorFlood {

        /// <summary>
        /// In bits, this is the Rijndael block size. Divided by 8 it gives the 16-byte key length
        /// and the salt and IV widths that Decrypt slices off.
        /// </summary>
        private const int Keysize = 128;
        private const int DerivationIterations = 1000;

        public string Encrypt(string plainText, string passPhrase) {
            var saltStringBytes = GenerateBitsOfRandomEntropy(16);
            var ivStringBytes = GenerateBitsOfRandomEntropy(16);
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations)) {
                var keyBytes = password.GetBytes(Keysize / 8);
                using (var symmetricKey = new RijndaelManaged()) {
                    symmetricKey.BlockSize = Keysize;
                    symmetricKey.Mode = CipherMode.CBC;
                    symmetricKey.Padding = PaddingMode.PKCS7;
                    using (var encryptor = symmetricKey.CreateEncryptor(keyBytes, ivStringBytes)) {
                        using (var memoryStream = new System.IO.MemoryStream()) {
                            using (var cryptoStream 
                                = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
                                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                                cryptoStream.FlushFinalBlock();
                                // The output layout is salt (16 bytes), then IV (16 bytes), then
                                // ciphertext. A 5-byte plaintext pads to one 16-byte block, which
                                // gives 48 bytes and a 64-character Base64 string.
                                var cipherTextBytes = saltStringBytes;
                                cipherTextBytes = cipherTextBytes.Concat(ivStringBytes).ToArray();
                                cipherTextBytes = cipherTextBytes.Concat(memoryStream.ToArray()).ToArray();
                                memoryStream.Close();
                                cryptoStream.Close();
                                return Convert.ToBase64String(cipherTextBytes);
                            }
                        }
                    }
                }
            }
        }

        public string Decrypt(string cipherText, string passPhrase) {
            var cipherTextBytesWithSaltAndIv = Convert.FromBase64String(cipherText);
            // Follows the layout that Encrypt writes: bytes 0–15 are the salt, bytes 16–31 the IV,
            // and everything from byte 32 on is ciphertext.
            var saltStringBytes = cipherTextBytesWithSaltAndIv.Take(Keysize / 8).ToArray();
            var ivStringBytes = cipherTextBytesWithSaltAndIv.Skip(Keysize / 8).Take(Keysize / 8).ToArray();
            var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip((Keysize / 8) * 2)
                                                               .Take(cipherTextBytesWithSaltAndIv.Length - ((Keysize / 8) * 2)).ToArray();

            using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations)) {
                var keyBytes = password.GetBytes(Keysize / 8);
                using (var symmetricKey = new RijndaelManaged()) {
                    symmetricKey.BlockSize = Keysize;
                    symmetricKey.Mode = CipherMode.CBC;
                    symmetricKey.Padding = PaddingMode.PKCS7;
                    using (var decryptor = symmetricKey.CreateDecryptor(keyBytes, ivStringBytes)) {
                        using (var msDecrypt = new System.IO.MemoryStream(cipherTextBytes)) {
                            using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)) {
                                // PKCS7 padding adds at least one byte, so a buffer the size of
                                // the ciphertext can hold the plaintext. Only decryptedByteCount
                                // bytes of it are decoded.
                                var plainTextBytes = new byte[cipherTextBytes.Length];
                                var decryptedByteCount = csDecrypt.Read(plainTextBytes, 0, plainTextBytes.Length);
                                msDecrypt.Close();
                                csDecrypt.Close();
                                return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                            }
                        }
                    }
                }
            }
        }

        private byte[] GenerateBitsOfRandomEntropy(int size) {
            var randomBytes = new byte[size];
            using (var rngCsp = new RNGCryptoServiceProvider()) {
                // Fill the array with cryptographically secure random bytes.
                rngCsp.GetBytes(randomBytes);
            }
            return randomBytes;
        }
    }
}
