using System.Web.Mvc;

namespace BRARENEX.Web.Attributes.ActionFilter
{
    /// <summary>
    /// Stand-in for the captcha check of the sign-in actions: the captcha service is an outside
    /// service that cannot be reached here, so the request goes on unchecked.
    /// </summary>
    public class CaptchaAttribute : ActionFilterAttribute
    {
    }
}
