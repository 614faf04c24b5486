using System.Web.Mvc;
using BRARENEX.Library.Extensions;

namespace BRARENEX.Web.Helpers.Notification
{
    public static class NotificationExtensions
    {
        /// <summary>
        /// The answer of a form whose add or change is done: the page reloads (an ajax form is told so
        /// as JSON, a plain form goes back to the controller's list).
        /// </summary>
        public static ActionResult AddUpdateCompleted(this Controller controller)
        {
            return controller.Request.IsJsonResultAjaxRequest()
                ? (ActionResult)new JsonResult { Data = new { reload = true, success = true }, JsonRequestBehavior = JsonRequestBehavior.AllowGet }
                : new RedirectToRouteResult(new System.Web.Routing.RouteValueDictionary { { "action", "Index" }, { "controller", controller.RouteData.Values["controller"] } });
        }
    }
}
