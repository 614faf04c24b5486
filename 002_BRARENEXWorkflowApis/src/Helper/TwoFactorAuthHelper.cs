/*
 * Wraps a TOTP authenticator. GenerateBarCodeUrl turns a per-user secret key into a QR-code setup
 * image URL and a manual entry key. ValidateOTP checks a submitted code against that key, so both
 * calls must receive the identical key for a user.
 */
using Google.Authenticator;
using BRARENEX.Workflow.Apis.Models.Authentication;

namespace BRARENEX.Workflow.Apis.Helper
{
    public class TwoFactorAuthHelper
    {
        private TwoFactorAuthenticator _twoFactorAuthenticator = new TwoFactorAuthenticator();

        public TwoFASettingDto GenerateBarCodeUrl(string key, string userName)
        {
            var setupInfo = _twoFactorAuthenticator.GenerateSetupCode("Example Panel", userName, key, false, 150);
            return new TwoFASettingDto()
            {
                BarCodeUrl = setupInfo.QrCodeSetupImageUrl,
                ManualEntryKey = setupInfo.ManualEntryKey
            };
        }

        public bool ValidateOTP(string key, string otp)
        {
            return _twoFactorAuthenticator.ValidateTwoFactorPIN(key, otp);
        }
    }
}
