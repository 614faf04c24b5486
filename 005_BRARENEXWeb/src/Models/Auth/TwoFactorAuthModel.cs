/*
 * Carries a single one-time code input; validation fails when it is missing.
 */
using BRARENEX.Web.Attributes.Validation;
using System.ComponentModel.DataAnnotations;
namespace BRARENEX.Web.Models.Auth
{
    public class TwoFactorAuthModel
    {
        [LocalizedRequired("2fa-settings", "OTP")]
        public string OTP { get; set; }
    }
}
