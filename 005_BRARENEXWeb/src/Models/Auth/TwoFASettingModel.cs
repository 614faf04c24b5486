/*
 * Backs a two-factor settings form, carrying auth type, method choice, key, enabled flag, QR code
 * and manual key alongside two code fields.
 */
using BRARENEX.Web.Attributes.Validation;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Auth
{
    public class TwoFASettingModel: TemplateModel
    {
        public string AuthType { get; set; }
        public TwoFAMethodModel MethodModel { get; set; }
        public bool IsUpdate { get; set; }
        public string AuthKey { get; set; }
        public bool IsEnabled { get; set; }
        public string QRCode { get; set; }
        public string ManualKey { get; set; }

        /// <summary>
        /// OTP and VerificationOtp are both required, so validation fails unless both codes are
        /// present.
        /// </summary>
        [LocalizedRequired("2fa-settings", "VerifyOTP")]
        public string OTP { get; set; }

        [LocalizedRequired("2fa-settings", "VerifyCode")]
        public string VerificationOtp { get; set; }
    }
}
