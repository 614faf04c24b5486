using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Common.Helpers;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Base of the controllers: the signed-in session (the API token and the user it was issued
    /// to, which the service clients send as the Basic header).
    /// </summary>
    public abstract partial class BaseController : Controller
    {
        /// <summary>The web app's appSettings as ThirdPartyAppsConfController reads them: a missing setting is null.</summary>
        protected static class AppSettingsReader
        {
            public static object GetValue(string key, System.Type type)
            {
                var value = System.Configuration.ConfigurationManager.AppSettings[key];
                return value == null ? null : System.Convert.ChangeType(value, type);
            }
        }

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
        /// The id of the signed-in user: the API tells it for the session's token once, the session keeps it.
        /// </summary>
        protected int CurrentUserId
        {
            get
            {
                if (Session?["UserId"] == null && !string.IsNullOrEmpty(bearerToken))
                {
                    Session["UserId"] = new AuthServiceClient().Login(bearerToken, sso: true).UserId;
                }
                return Session?["UserId"] as int? ?? 0;
            }
        }

        /// <summary>The role id of the signed-in user, when the session holds one (else 0).</summary>
        protected int CurrentUserRole
        {
            get { return Session?["RoleId"] as int? ?? 0; }
        }

        /// <summary>The API token of the session, as the calls that name an API key take it.</summary>
        protected string ApiKey
        {
            get { return bearerToken; }
        }

        /// <summary>The message the next page shows as done.</summary>
        protected void SetConfirmationMessage(string message)
        {
            TempData["ConfirmationMessage"] = message;
        }

        /// <summary>The message the next page shows as failed.</summary>
        protected void SetFailureNotificationMessage(string message)
        {
            TempData["FailureMessage"] = message;
        }

        /// <summary>The message the next page shows: as failed unless isError is false.</summary>
        protected void Notify(string message, bool isError = true)
        {
            if (isError) SetFailureNotificationMessage(message); else SetConfirmationMessage(message);
        }

        protected void Nofification(string message, Common.Enums.NotificationType type)
        {
            Notify(message, type == Common.Enums.NotificationType.Error);
        }

        /// <summary>The panel's settings that pages show beside their data.</summary>
        protected AdminHostSettingsModel FetchAdminHostSettings()
        {
            return new AdminHostSettingsModel { FrontEndWebsiteUrl = ConfigurationHelper.GetAppSettingValue(LoggedKeys.FrontEndWebsiteUrl) };
        }

        /// <summary>
        /// The message telling the user where the one-time code was sent (the API names the way).
        /// </summary>
        protected string ComputeSentOTPMessage(string sentMethod)
        {
            return string.Format(Localizer.Make("login")("OTPSentBy"), sentMethod);
        }

        /// <summary>
        /// The signed-in user as the service clients name it; the API knows the user from the
        /// session's token, so no directory id or password is kept.
        /// </summary>
        protected Models.Shared.CrudUserModel CrudUser
        {
            get { return new Models.Shared.CrudUserModel { UserName = UserName }; }
        }

        /// <summary>The state of the page the request came from (its statename parameter).</summary>
        protected string StateName
        {
            get { return Request?["statename"]; }
        }

        /// <summary>The organization chosen in the session (CurrentOrgId), 0 when none is.</summary>
        protected int CurrentOrgId
        {
            get { return Session?["CurrentOrgId"] as int? ?? 0; }
        }

        /// <summary>The rows of a list page with their total count and the search that chose them.</summary>
        protected Common.GridHelpers.GridOptionModel<T> BuildGridOption<T>(System.Collections.Generic.List<T> rows, int totalRecords, object search)
        {
            return new Common.GridHelpers.GridOptionModel<T> { Rows = rows, TotalRecords = totalRecords, Search = search };
        }

        protected JsonResult ShowErrorJson(string message)
        {
            return Json(new { success = false, message }, JsonRequestBehavior.AllowGet);
        }

        protected JsonResult ShowErrorJson(System.Exception exception)
        {
            return ShowErrorJson(exception.Message);
        }

        /// <summary>The signed-in user as the pages name it.</summary>
        protected Models.Shared.CrudUserModel UserDetails
        {
            get { return string.IsNullOrEmpty(UserName) ? null : CrudUser; }
        }

        /// <summary>The platform the panel runs on (the appSetting Platform).</summary>
        protected PlatformVariables platformVariables
        {
            get { return new PlatformVariables { Platform = System.Configuration.ConfigurationManager.AppSettings["Platform"] ?? "" }; }
        }

        public class PlatformVariables
        {
            public string Platform { get; set; }
        }

        /// <summary>The URL of an action, for the pages' JSON answers.</summary>
        public static class WebBaseControler
        {
            public static string GetActionUrl(string action, string controller = null)
            {
                var context = System.Web.HttpContext.Current;
                var url = new UrlHelper(context.Request.RequestContext);
                return controller == null ? url.Action(action) : url.Action(action, controller);
            }
        }

        /// <summary>The answer of a page's ajax form: whether it reloads, succeeded, its message (and what failed).</summary>
        protected JsonResult AjaxFormActionFeedback(bool reload, bool success, string message, string detail = null)
        {
            return Json(new { reload, success, responseText = message, detail }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>A user name as the lists show it: hashed for links.</summary>
        public string HashUserName(string userName)
        {
            return Common.Helpers.HashControl.HashString(userName);
        }

        /// <summary>The addresses the host panel accepts, denies, and those not denied (of the API's host-panel-access lists).</summary>
        protected System.Collections.Generic.List<ConfigurationItemModel> GetWhiteListIps()
        {
            return HostPanelIps("whitelist");
        }

        protected System.Collections.Generic.List<ConfigurationItemModel> GetDeniedIps()
        {
            return HostPanelIps("blacklist");
        }

        protected System.Collections.Generic.List<ConfigurationItemModel> GetNotDeniedIps()
        {
            var denied = GetDeniedIps().Select(o => o.Value);
            return GetWhiteListIps().Where(o => !denied.Contains(o.Value)).ToList();
        }

        /// <summary>Whether the address is not on the lists yet (so it may be added).</summary>
        protected bool GetSecureAccessVal(string ipAddress)
        {
            return GetWhiteListIps().Concat(GetDeniedIps()).All(o => o.Value != ipAddress);
        }

        private System.Collections.Generic.List<ConfigurationItemModel> HostPanelIps(string accessType)
        {
            var list = new ConfigurationServiceClient().HostPanelAccess(accessType);
            return (list?.HostPanelAccesses ?? new System.Collections.Generic.List<Models.Configurations.HostPanelAccessModel>()).Select(o => new ConfigurationItemModel { Value = o.IpAddress }).ToList();
        }
    }
}
