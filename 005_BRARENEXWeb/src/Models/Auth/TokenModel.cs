/*
 * Extends the inherited status fields with a token result: user, token, expiry, issue time, OTP
 * state and IP address.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Auth
{
    public class TokenModel: StatusModel
    {
        public int UserId { get; set; }

        public string AuthToken { get; set; }

        public int ExpiresIn { get; set; }

        public string IssuedOn { get; set; }

        public bool OTPVerified { get; set; }

        public string IPAddress { get; set; }

    }
}
