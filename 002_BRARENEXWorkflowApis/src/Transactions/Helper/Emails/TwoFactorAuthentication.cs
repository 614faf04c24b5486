/*
 * Holds a one-time code and its expiry text as two strings, each tied to one placeholder through
 * SimpleEmailTag.
 */
using System.Web;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class TwoFactorAuthentication
    {
        [SimpleEmailTag(Name = "{{otp}}")]
        public string OTP { get; set; }
        [SimpleEmailTag(Name = "{{expiry_time}}")]
        public string ExpiryTime { get; set; }
    }
}
