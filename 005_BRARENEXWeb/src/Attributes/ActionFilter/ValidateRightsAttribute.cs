using System.Net;
using System.Web.Mvc;
using System.Web.Routing;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;

namespace BRARENEX.Web.Attributes.ActionFilter
{
    /// <summary>
    /// An action that needs the named right: without a signed-in session the caller is sent to the
    /// login page (Logout) or answered 403 (Alert). The API checks the right itself on each call.
    /// </summary>
    public class ValidateRightsAttribute : ActionFilterAttribute
    {
        public ValidateRightsAttribute(string permission, PermissionActions action)
        {
            Permission = permission;
            Action = action;
        }

        public string Permission { get; }

        public PermissionActions Action { get; }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Session?[ServiceClientBase.TokenSessionKey] != null)
            {
                return;
            }
            filterContext.Result = Action == PermissionActions.Logout
                ? new RedirectToRouteResult("Login", new RouteValueDictionary())
                : (ActionResult)new HttpStatusCodeResult(HttpStatusCode.Forbidden, Permission);
        }
    }
}
