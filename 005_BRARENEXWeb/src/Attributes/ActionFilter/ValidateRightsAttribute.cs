using System.Web.Mvc;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;

namespace BRARENEX.Web.Attributes.ActionFilter
{
    /// <summary>
    /// [ValidateRights("Controller-Action", action)]: the action needs a signed-in user. Without
    /// one, Logout sends the browser to the login page and Alert runs the action with
    /// ViewBag.HasAccess false, for the action to answer with its refusal.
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
            var signedIn = filterContext.HttpContext.Session?[ServiceClientBase.TokenSessionKey] != null;
            filterContext.Controller.ViewBag.HasAccess = signedIn;
            if (!signedIn && Action == PermissionActions.Logout)
            {
                filterContext.Result = new RedirectToRouteResult("Login", null);
            }
        }
    }
}
