using System.Web.Mvc;

namespace BRARENEX.Web.Controllers
{
    /// <summary>What the report pages share: the icon a menu caption shows with.</summary>
    public class CommonController : BaseController
    {
        /// <summary>The CSS class of the icon of the menu entry with this caption.</summary>
        [NonAction]
        public string GetMenuIcon(string menuCaption)
        {
            return "icon-" + (menuCaption ?? string.Empty).Trim().Replace(' ', '-').ToLowerInvariant();
        }

        /// <summary>
        /// Whether the product (a mailbox's export) has reached the lock threshold of its server: the API
        /// sets no threshold on a product, so none is reached and nothing is shown instead.
        /// </summary>
        public static bool ProductReachedThreshold(string productName, int serverId, out ActionResult returnMe, bool respectCategory = true, bool includePolicyAsReason = false)
        {
            returnMe = null;
            return false;
        }
    }
}
