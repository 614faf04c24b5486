/*
 * Checks the anti-forgery token of every POST as an authorization filter, so the check runs before
 * the action does. Actions or controllers that carry IgnoreAntiForgeryValidationAttribute are
 * skipped.
 */
using System.Web.Helpers;
using System.Web.Mvc;

namespace BRARENEX.Web.Attributes.ActionFilter
{
    /// <summary>
    /// Global filter: every POST must carry the anti-forgery token, except actions marked
    /// [IgnoreAntiForgeryValidation].
    /// </summary>
    public class ValidateAntiForgeryOnPostAttribute : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            // The opt-out counts on the action or on its controller, inherited attributes
            // included; GET and other verbs never need a token.
            if (filterContext.HttpContext.Request.HttpMethod != "POST"
                || filterContext.ActionDescriptor.IsDefined(typeof(IgnoreAntiForgeryValidationAttribute), true)
                || filterContext.ActionDescriptor.ControllerDescriptor.IsDefined(typeof(IgnoreAntiForgeryValidationAttribute), true))
            {
                return;
            }
            // Throws when the cookie token and the form token are missing or don't match, which
            // stops the request.
            AntiForgery.Validate();
        }
    }
}
