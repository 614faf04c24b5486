// Stand-in for the members of Google.Authenticator (not served here) that 002's TwoFactorAuthHelper
// calls: time-based one-time passwords (RFC 6238, 6 digits, 30 s) through Otp.NET. The account's
// secret is the UTF-8 bytes of the key string. It draws no QR image: QrCodeSetupImageUrl is the
// otpauth:// URI that an authenticator app reads (the picture of it is what the package would draw).
using System;
using System.Text;
using OtpNet;

namespace Google.Authenticator
{
    public class SetupCode
    {
        public string Account { get; set; }

        public string ManualEntryKey { get; set; }

        public string QrCodeSetupImageUrl { get; set; }
    }

    public class TwoFactorAuthenticator
    {
        public SetupCode GenerateSetupCode(string issuer, string accountTitleNoSpaces, string accountSecretKey, bool secretIsBase32, int qrPixelsPerModule)
        {
            var manualEntryKey = Base32Encoding.ToString(SecretBytes(accountSecretKey, secretIsBase32)).TrimEnd('=');
            return new SetupCode
            {
                Account = accountTitleNoSpaces,
                ManualEntryKey = manualEntryKey,
                QrCodeSetupImageUrl = "otpauth://totp/" + Uri.EscapeDataString(issuer) + ":" + Uri.EscapeDataString(accountTitleNoSpaces)
                    + "?secret=" + manualEntryKey + "&issuer=" + Uri.EscapeDataString(issuer)
            };
        }

        /// <summary>True when the PIN is the code of the current 30-second step or of one step either side.</summary>
        public bool ValidateTwoFactorPIN(string accountSecretKey, string twoFactorCodeFromClient)
        {
            if (string.IsNullOrEmpty(accountSecretKey) || string.IsNullOrEmpty(twoFactorCodeFromClient))
            {
                return false;
            }
            var totp = new Totp(SecretBytes(accountSecretKey, false));
            return totp.VerifyTotp(twoFactorCodeFromClient.Trim(), out _, new VerificationWindow(1, 1));
        }

        private static byte[] SecretBytes(string key, bool isBase32)
        {
            return isBase32 ? Base32Encoding.ToBytes(key) : Encoding.UTF8.GetBytes(key);
        }
    }
}
