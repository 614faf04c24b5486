using System;
using System.Text;
using System.Web.Security;

namespace BRARENEX.Web.Common.Utilities
{
    /// <summary>
    /// Keeps a value of a page's address (an organization's name) unreadable and unchangeable in the
    /// address bar: protected with the site's machine key, in URL-safe Base64.
    /// </summary>
    public static class URLEncryptManager
    {
        private const string Purpose = "URLEncryptManager";

        public static string EncryptURL(string value) =>
            Convert.ToBase64String(MachineKey.Protect(Encoding.UTF8.GetBytes(value ?? ""), Purpose)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        /// <summary>The value, or null when it was not made by EncryptURL.</summary>
        public static string DecryptURL(string value)
        {
            try
            {
                var text = (value ?? "").Replace('-', '+').Replace('_', '/');
                var bytes = MachineKey.Unprotect(Convert.FromBase64String(text.PadRight(text.Length + (4 - text.Length % 4) % 4, '=')), Purpose);
                return bytes == null ? null : Encoding.UTF8.GetString(bytes);
            }
            catch (Exception exception) when (exception is FormatException || exception is System.Security.Cryptography.CryptographicException)
            {
                return null;
            }
        }
    }
}
