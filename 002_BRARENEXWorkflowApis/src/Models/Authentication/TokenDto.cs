using System;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Authentication
{
    /// <summary>A login token as POST/GET auth-tokens answer it.</summary>
    public class TokenDto : StatusDto
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        public string Token { get; set; }

        public DateTime IssuedOn { get; set; }

        public DateTime ExpiresOn { get; set; }

        /// <summary>Seconds the token lives from its last use.</summary>
        public int ExpiresIn { get; set; }

        public string IpAddress { get; set; }

        public string ApplicationId { get; set; }

        /// <summary>False while the user's second factor is still to be checked (PUT auth-tokens).</summary>
        public bool OTPVerified { get; set; }

        public string TwoFAOTP { get; set; }

        public bool? IsPasswordUpdated { get; set; }

        /// <summary>The previous sign-in (GET auth-tokens/last-login).</summary>
        public DateTime? LastLoginOn { get; set; }

        public string LastLoginIpAddress { get; set; }

        /// <summary>The user's second-factor channel; null when the user has none.</summary>
        public AuthenticationTypeDto AuthenticationType { get; set; }

        public string MobileNumber { get; set; }
    }
}
