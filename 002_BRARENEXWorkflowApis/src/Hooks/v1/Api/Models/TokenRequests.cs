/*
 * Property-only request classes with no logic, each holding the values one token call takes. These
 * range from a user name and password with application and browser ids, to a token alone or with
 * an address, timeout or user id, to a user id alone. Any member that is not set keeps its type's
 * default.
 */
namespace BRARENEX.Workflow.Apis.Hooks.v1.Api.Models
{
    /// <summary>The requests TokenTransaction stores in the scope's RequestRepository.</summary>
    public class TokenRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ApplicationId { get; set; }
        public string BrowserId { get; set; }
    }

    public class GetPropertyRequest
    {
        public string PropertyName { get; set; }
    }

    public class UpdateLastUseOfTokenRequest
    {
        public string Token { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// This is an int, so an omitted timeout arrives as 0.
        /// </summary>
        public int TimeOut { get; set; }
    }

    public class RevokeTokenRequest
    {
        public string Token { get; set; }
        /// <summary>
        /// Revoking carries both the token and a user id.
        /// </summary>
        public int UserId { get; set; }
    }

    public class ValidateTokenRequest
    {
        public string Token { get; set; }
    }

    public class GetTokenDetailsRequest
    {
        public string Token { get; set; }
    }

    public class DeleteTokenRequest
    {
        public int UserId { get; set; }
    }

    public class UpdateUserLockModel
    {
        public string UserName { get; set; }
        public int TimeOut { get; set; }
        /// <summary>
        /// This is nullable, so "not given" stays distinct from false.
        /// </summary>
        public bool? IsFirstTimeFail { get; set; }
    }

    public class SendTwoFaOtpRequest
    {
        public string OTP { get; set; }
        public string AuthType { get; set; }
        public int UserId { get; set; }
    }

    public class ResendTwoFAOTPRequest
    {
        public string Token { get; set; }
    }

    public class UpdateTwoFAOTPRequest
    {
        public string UserName { get; set; }
        public string ApplicationId { get; set; }
        public string TwoFAOTP { get; set; }
    }

    public class GetIpAddressStatus
    {
        public string IpAddress { get; set; }
    }
}
