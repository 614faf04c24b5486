using System.Web.Mvc;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.ServiceClients;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Base of the controllers: the signed-in session (the API token and the user it was issued
    /// to, which the service clients send as the Basic header).
    /// </summary>
    public abstract class BaseController : Controller
    {
        /// <summary>
        /// Set while a signed-in user still has to enter the one-time code (two-factor sign-in).
        /// </summary>
        public const string OtpPendingSessionKey = "OtpPending";

        /// <summary>
        /// The API token of the session; null when nobody is signed in.
        /// </summary>
        protected string bearerToken
        {
            get { return Session?[ServiceClientBase.TokenSessionKey] as string; }
            set { Session[ServiceClientBase.TokenSessionKey] = value; }
        }

        /// <summary>
        /// The login name the token was issued to.
        /// </summary>
        protected string UserName
        {
            get { return Session?[ServiceClientBase.UserNameSessionKey] as string; }
            set { Session[ServiceClientBase.UserNameSessionKey] = value; }
        }

        /// <summary>
        /// Whether the session still waits for the one-time code.
        /// </summary>
        protected bool OtpPending
        {
            get { return Session?[OtpPendingSessionKey] != null; }
            set { if (value) Session[OtpPendingSessionKey] = true; else Session.Remove(OtpPendingSessionKey); }
        }

        /// <summary>
        /// The message telling the user where the one-time code was sent (the API names the way).
        /// </summary>
        protected string ComputeSentOTPMessage(string sentMethod)
        {
            return string.Format(Localizer.Make("login")("OTPSentBy"), sentMethod);
        }
    }
}
