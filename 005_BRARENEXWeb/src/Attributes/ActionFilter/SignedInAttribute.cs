using System.Web.Mvc;
using System.Web.Routing;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Controllers;

namespace BRARENEX.Web.Attributes.ActionFilter
{
    /// <summary>
    /// Global filter: a request without a signed-in session (an API token whose one-time code, if
    /// any, is verified) goes to the login page, except actions marked [AllowAnonymous].
    /// </summary>
    public class SignedInAttribute : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (filterContext.ActionDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true)
                || filterContext.ActionDescriptor.ControllerDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true))
            {
                return;
            }
            var session = filterContext.HttpContext.Session;
            if (session?[ServiceClientBase.TokenSessionKey] != null && session[BaseController.OtpPendingSessionKey] == null)
            {
                // The request is made by the session's user (the pages read it as an HCRoutingIdentityModel).
                filterContext.HttpContext.User = new System.Security.Principal.GenericPrincipal(new Models.Security.HCRoutingIdentityModel
                {
                    UserId = session["UserId"] as int? ?? 0,
                    UserIdentity = session[ServiceClientBase.UserNameSessionKey] as string,
                    SecurityToken = (string)session[ServiceClientBase.TokenSessionKey]
                }, new string[0]);
                return;
            }
            filterContext.Result = filterContext.HttpContext.Request.IsAjaxRequest()
                ? (ActionResult)new HttpUnauthorizedResult()
                : new RedirectToRouteResult("Login", new RouteValueDictionary());
        }
    }
}
