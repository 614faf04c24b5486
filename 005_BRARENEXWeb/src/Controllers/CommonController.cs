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
    }
}
