/*
 * Encrypts and decrypts stored secrets with AES, and gives several older entry points that all
 * pass through SecretProtector. Each call reads the configured key again, hashes it to 32 bytes,
 * and uses a new random IV when encrypting. Encrypt puts that IV in front of the cipher text, and
 * Decrypt reads it back from the same place, so the two methods must stay in step.
 * DecryptServerPassword uses reflection to decrypt a Password property in place on any model.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BRARENEX.Common.Helpers
{
    /// <summary>
    /// Encoding of stored secrets (service and server passwords, ids in links): AES-256-CBC with a
    /// key derived from the appSettings key "EncryptionKey"; output is base64(IV + cipher text).
    /// </summary>
    public static class SecretProtector
    {
        public const string KeySetting = "EncryptionKey";

        /// <summary>
        /// SHA-256 always gives 32 bytes, so any non-empty setting becomes a valid AES-256 key. The
        /// setting is read on every access, so a config change takes effect without a restart, and
        /// a missing setting fails the call instead of encrypting with an empty key.
        /// </summary>
        private static byte[] Key
        {
            get
            {
                var secret = ConfigurationManager.AppSettings[KeySetting];
                if (string.IsNullOrEmpty(secret))
                    throw new ConfigurationErrorsException("appSettings key '" + KeySetting + "' is not set.");
                using (var sha = SHA256.Create())
                    return sha.ComputeHash(Encoding.UTF8.GetBytes(secret));
            }
        }

        public static string Encrypt(string plainText)
        {
            // A null input gives null, but an empty string is still encrypted: 16 bytes of IV plus
            // one 16-byte padding block, which is 44 base64 characters.
            if (plainText == null) return null;
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    // The IV is written before any cipher text, and Decrypt relies on this order.
                    // For example, a 5-byte plain text gives 16 IV bytes plus 16 cipher bytes,
                    // which is 32 bytes and 44 base64 characters.
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(plainText);
                        crypto.Write(bytes, 0, bytes.Length);
                    }
                    // ToArray runs only after the CryptoStream has been disposed, because disposal
                    // writes the final padded block; calling it inside that using would leave out
                    // the last block.
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public static string Decrypt(string cipherText)
        {
            // Null and empty come back unchanged. Input that is not valid base64 throws a
            // FormatException from Convert.FromBase64String.
            if (string.IsNullOrEmpty(cipherText)) return cipherText;
            var data = Convert.FromBase64String(cipherText);
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                // BlockSize is 128 bits for AES, so the IV is the first 16 bytes. A wrong key or
                // changed data normally fails the padding check inside TransformFinalBlock with a
                // CryptographicException.
                var iv = new byte[aes.BlockSize / 8];
                if (data.Length < iv.Length) throw new CryptographicException("Encrypted value is too short.");
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }

    public static class EncryptDecryptHelper
    {
        public static string DecryptString(string cipherText)
        {
            return SecretProtector.Decrypt(cipherText);
        }
    }

    /// <summary>Called as DecryptString.EncryptString(...) by 002.</summary>
    public static class DecryptString
    {
        public static string EncryptString(string plainText)
        {
            return SecretProtector.Encrypt(plainText);
        }
    }

    public static class Encryptor
    {
        /// <summary>Ids carried in links (e.g. confirmation hashes).</summary>
        public static class Helper
        {
            public static string DecryptId(string encryptedId)
            {
                return SecretProtector.Decrypt(encryptedId);
            }
        }
    }
}

namespace BRARENEX.Common.Constants
{
    public static class EncryptionHelper
    {
        public static string Encrypt(string plainText)
        {
            return Helpers.SecretProtector.Encrypt(plainText);
        }

        public static string Decrypt(string cipherText)
        {
            return Helpers.SecretProtector.Decrypt(cipherText);
        }

        /// <summary>Replaces the model's encrypted Password property (if any) with its plain text.</summary>
        public static void DecryptServerPassword(object serverModel)
        {
            // Any object can be passed. A null model, or a model with no writable string Password,
            // is left as it is, and an empty password is not decrypted. A value that is not valid
            // cipher text throws out of Decrypt.
            var property = serverModel?.GetType().GetProperty("Password");
            if (property == null || property.PropertyType != typeof(string) || !property.CanWrite) return;
            var value = (string)property.GetValue(serverModel);
            if (!string.IsNullOrEmpty(value)) property.SetValue(serverModel, Decrypt(value));
        }
    }
}
