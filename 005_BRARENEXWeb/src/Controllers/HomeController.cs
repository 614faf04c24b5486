using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// The start page a signed-in user lands on (the FrontEndWebsiteUrl setting points here).
    /// </summary>
    public class HomeController : BaseController
    {
        [LayoutInjecter(Layouts.Home)]
        public ActionResult Index()
        {
            ViewBag.UserName = UserName;
            return View(new TemplateModel());
        }
    }
}
