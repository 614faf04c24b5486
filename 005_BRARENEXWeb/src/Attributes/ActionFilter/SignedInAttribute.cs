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
                return;
            }
            filterContext.Result = filterContext.HttpContext.Request.IsAjaxRequest()
                ? (ActionResult)new HttpUnauthorizedResult()
                : new RedirectToRouteResult("Login", new RouteValueDictionary());
        }
    }
}
