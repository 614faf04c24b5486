/*
 * Handles sign-in for the web front end: password login behind a captcha, single sign-on by token,
 * one-time-code checks, password reset requests and sign-out. Each action calls the auth service
 * through one client and keeps the bearer token, user name and OtpPending flag on the base
 * controller, where later actions read them. A password login that still needs a code sets
 * OtpPending and sends the browser to VerifyOTP. The GET of VerifyOTP sends the code, and its POST
 * checks the code and clears the flag. Finished sign-ins and sign-outs redirect to the front-end
 * URL from app settings, while the AJAX actions answer with JSON.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Auth;
using BRARENEX.Web.Common.Enums;

namespace BRARENEX.Web.Controllers
{
    using Constants = BRARENEX.Common.Constants.Constants;

    /// <summary>
    /// Builds on BaseController, whose bearerToken, UserName and OtpPending members carry sign-in
    /// state from one action to the next.
    /// </summary>
    public class AuthController : BaseController
    {
        /// <summary>
        /// Created with each controller instance; every call below passes in the token it should
        /// act on.
        /// </summary>
        private readonly AuthServiceClient _authClient = new AuthServiceClient();

        #region Sso Login        
        [OutputCache(VaryByParam = "None", Duration = 0, NoStore = true)]
        [LayoutInjecter(Layouts.Login)]
        [HttpGet]
        [AllowAnonymous]
        public ActionResult Index(string errorcode="")
        {
            // Asks the service whether the token already held is still good; a valid token with no
            // pending code skips the login page.
            var result = _authClient.Login(bearerToken, sso: true);
            if (result.IsSuccessful && !OtpPending)
            {
                return Redirect(ConfigurationHelper.GetAppSettingValue(LoggedKeys.FrontEndWebsiteUrl));
            }
            else
            {
                // errorcode comes from the SSO redirect; for example E004 shows the locked-account
                // text, and any other value, including the empty default, shows the
                // internal-server-error text.
                switch (errorcode)
                {
                    case "E003":
                        {
                            ViewBag.ErrorMessage = Constants.EXCEPTION_DEACTIVATED_ACCOUNT;
                        }
                        break;

                    case "E004":
                        {
                            ViewBag.ErrorMessage = Constants.EXCEPTION_LOCKED_ACCOUNT;
                        }
                        break;

                    default:
                        {
                            ViewBag.ErrorMessage = Constants.EXCEPTION_INTERNAL_SERVER_ERROR;
                        }
                        break;
                }
            }
            return View();
        }
        #endregion
        #region Login
        [HttpPost]
        [IgnoreAntiForgeryValidation]
        [AllowAnonymous]
        [Captcha]
        public ActionResult CheckLogin(AuthModel model, string returnUrl)
        {
            // The login name goes in as emailOrZalvarix, so one field takes either form; the
            // Captcha attribute runs before this body.
            var authModelResult = _authClient.Login(bearerToken, model,emailOrZalvarix: model.LoginName);
            // The login counts only when the call succeeds and also returns a non-empty token; a
            // success without a token is handled as a failed login.
            if (authModelResult.IsSuccessful && !string.IsNullOrEmpty(authModelResult.AuthToken))
            {
                bearerToken = authModelResult.AuthToken;
                UserName = model.LoginName;
                // A user with two-factor sign-in is signed in only after the one-time code.
                OtpPending = !authModelResult.OTPVerified;
                return Json(new
                {
                    success = true,
                    redirect = OtpPending ? Url.Action("VerifyOTP", "Auth") : ConfigurationHelper.GetAppSettingValue(LoggedKeys.FrontEndWebsiteUrl)
                });
            }
            // Every failure gets the same invalid email or password text, whatever the service
            // reported.
            return Json(new { success = false, Message = Constants.INVALID_EMAIL_OR_PASSWORD }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Forgot Password
        [LayoutInjecter(Layouts.Login)]
        [HttpGet]
        [AllowAnonymous]
        public ActionResult ForgotPassword()
        {
            return View();
        }

        [HttpPost]
        [AllowAnonymous]
        public JsonResult ReterieveLogin(ForgotPasswordModel retreivLogInModelModel)
        {
            // Only the user name is passed to the service.
            var getResetPasswordDetailResult = _authClient.SendResetPasswordVerificationLink(retreivLogInModelModel.UserName);
            if (getResetPasswordDetailResult.IsSuccessful)
            {
                return Json(new { success = true });
            }
            // A failure answers success false with an empty passwordResetCode, whether or not the
            // service returned a message.
            if (!string.IsNullOrEmpty(getResetPasswordDetailResult.Message))
            {
                return Json(new { success = false, passwordResetCode = "" });
            }
            return Json(new { success = false, passwordResetCode = "" });
        }
        #endregion

        #region OTP Verification

        [HttpGet]
        [LayoutInjecter(Layouts.Login)]
        [AllowAnonymous]
        public ActionResult VerifyOTP()
        {
            // Each GET of this page sends a fresh code for the held token, and the service's
            // message goes to the view as SentMethod.
            var response = _authClient.SendAuthOTP(bearerToken);
            if (response.IsSuccessful)
            {
                ViewBag.SentMethod = response.Message;
                return View();
            }
            Session["OtpGenerationError"] = Constants.INVALID_OTP;
            // If no code could be sent, the visitor is signed out instead of being left on a page
            // with no code.
            return RedirectToAction("logout", "Auth");
        }

        [HttpPost]
        [IgnoreAntiForgeryValidation]
        [AllowAnonymous]
        public ActionResult VerifyOTP(TwoFactorAuthModel model)
        {
            // Only the OTP goes into the verify request.
            var response = _authClient.VerifySentOTP(bearerToken, model.OTP);
            if (response.IsSuccessful)
            {
                // The service may issue a new token once the code is checked; if it returns none,
                // the earlier token stays in use.
                bearerToken = response.AuthToken ?? bearerToken;
                OtpPending = false;
                return Json(new
                {
                    success = true,
                    redirect = ConfigurationHelper.GetAppSettingValue(LoggedKeys.FrontEndWebsiteUrl)
                });
            }
            if (!string.IsNullOrEmpty(response.Message))
            {
                // Error code E00024 gets its own generated text; any other failure falls through
                // to the generic invalid-code message.
                if (response.Message == ErrorCodes.E00024.ToString())
                {
                    return Json(new { success = false, Message = BRARENEX.Common.Helpers.HelperMethods.GenerateFailMessages(ErrorCodes.E00024) });
                }
            }
            return Json(new { success = false, Message = Messages.INVALID_OTP_ENTERED }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [IgnoreAntiForgeryValidation]
        [AllowAnonymous]
        public ActionResult ResendOTP()
        {
            // Sends another code for the held token, using the same call as the GET VerifyOTP.
            var response = _authClient.SendAuthOTP(bearerToken);
            if (response.IsSuccessful)
            {
                ViewBag.SentMethod = this.ComputeSentOTPMessage(response.Message);
                return this.Json(new
                {
                    success = true,
                    message = this.ComputeSentOTPMessage(response.Message),
                });
            }
            return this.Json(new
            {
                success = false,
                message = Messages.FAILED_RESENT_OTP,
            });
        }
        #endregion

        #region Sso Login
        [AllowAnonymous]
        [Captcha]
        public ActionResult SSO(string authToken, string returnUrl)
        {
            // With no token there is nothing to check, so the visitor goes straight to the login
            // action.
            if(string.IsNullOrEmpty(authToken))
            {
                return RedirectToAction("login", "auth");
            }
            var ssoLoginResult = _authClient.Login(authToken, sso: true);
            if (ssoLoginResult.IsSuccessful)
            {
                // The token from the query becomes the held bearer token only after the service
                // accepts it.
                bearerToken = authToken;
                return Redirect(ConfigurationHelper.GetAppSettingValue(LoggedKeys.FrontEndWebsiteUrl));
            }
            // On failure the API error code goes on the redirect as errorcode, which Index turns
            // into a message.
            return RedirectToAction("login", "auth", new { errorcode = ssoLoginResult.Code.ToString()});
        }
        #endregion
        #region Logout
        [LayoutInjecter(Layouts.Login)]
        public ActionResult Logout()
        {
            #region Remove Session and Cookies
            // The token is copied before the session is cleared, so it can still be revoked below.
            var token = bearerToken;
            Session.Clear();
            HttpCookie httpCookie = Request.Cookies[Constants.CurrentWalletAddress];
            if (httpCookie != null)
            {
                // A cookie with the same name and a past expiry replaces the browser's copy, which
                // removes it.
                HttpCookie cookie = new HttpCookie(Constants.CurrentWalletAddress);
                cookie.Expires = DateTime.Now.AddDays(-1);
                Response.Cookies.Add(cookie);
            }
            #endregion
            // With no token there is nothing to revoke, so the API call is skipped.
            if (string.IsNullOrEmpty(token))
                return Redirect(ConfigurationHelper.GetAppSettingValue(LoggedKeys.FrontEndWebsiteUrl));
            // The token is revoked at the API; the client was made with the Basic header of the
            // session as it was before the clear.
            var logOutResult = _authClient.LogOut(token);
            // Both outcomes redirect to the same front-end URL, so a failed revoke does not stop
            // the sign-out.
            if (logOutResult.IsSuccessful)
            {
                return Redirect(ConfigurationHelper.GetAppSettingValue(LoggedKeys.FrontEndWebsiteUrl));
            }
            return Redirect(ConfigurationHelper.GetAppSettingValue(LoggedKeys.FrontEndWebsiteUrl));
        }
        #endregion
    }
}
