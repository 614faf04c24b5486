using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Common.Logging
{
    /// <summary>
    /// Messages the billing routes refuse with. Their texts are not in the code: each message is
    /// its own name.
    /// </summary>
    public static class Resource
    {
        public const string NotAuthorized = "NotAuthorized";
        public const string NotAuthorizedBilling = "NotAuthorizedBilling";
        public const string NotValidRecuringType = "NotValidRecuringType";
    }

    /// <summary>The caller may not do this: answered with 403 and the message.</summary>
    public class UnAuthorizedException : HttpResponseException
    {
        public UnAuthorizedException(string message)
            : base(new HttpResponseMessage(HttpStatusCode.Forbidden) { Content = new StringContent(message ?? "", System.Text.Encoding.UTF8, "text/plain"), ReasonPhrase = "Forbidden" })
        {
        }
    }

    /// <summary>A recurring duration that is not valid: answered with 400 and the message.</summary>
    public class RecurringDurationException : HttpResponseException
    {
        public RecurringDurationException(string message)
            : base(new HttpResponseMessage(HttpStatusCode.BadRequest) { Content = new StringContent(message ?? "", System.Text.Encoding.UTF8, "text/plain"), ReasonPhrase = "Bad Request" })
        {
        }
    }
}
