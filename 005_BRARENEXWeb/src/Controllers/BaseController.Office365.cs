using System.Web.Mvc;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>The members the Office 365 pages call as inherited.</summary>
    public abstract partial class BaseController
    {
        /// <summary>
        /// After a change: to the page's list (its organization from the request) when the API did it,
        /// else the form's feedback with the API's message (no status: the form was not valid).
        /// </summary>
        protected ActionResult RedirectSuccess(StatusModel status)
        {
            if (status == null || !status.IsSuccessful)
            {
                return AjaxFormActionFeedback(false, false, status?.Message ?? "InvalidInput");
            }
            return RedirectToAction("Index", new { organizationId = Request.Params["organizationId"] ?? Request.Params["OrganizationId"] });
        }

        /// <summary>The message of a failed operation's result codes; null when it did not fail.</summary>
        protected string GetCustomErrorMessage(int builtinResultCode, string customResultCode)
        {
            return builtinResultCode == 0 && string.IsNullOrEmpty(customResultCode) ? null : (builtinResultCode + " " + customResultCode).Trim();
        }
    }
}
