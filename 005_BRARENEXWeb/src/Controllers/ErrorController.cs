using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// The pages the actions send a user to when the signed-in user may not open what was asked, when
    /// it was not found, or when the request could not be completed.
    /// </summary>
    public class ErrorController : BaseController
    {
        [LayoutInjecter(Layouts.Error)]
        public ActionResult RestrictAccess()
        {
            return View(new TemplateModel());
        }

        /// <summary>The page of an item that was not found.</summary>
        [LayoutInjecter(Layouts.Error)]
        public ActionResult Error404()
        {
            return View(new TemplateModel());
        }

        /// <summary>The page of a request that could not be completed.</summary>
        [LayoutInjecter(Layouts.Error)]
        public ActionResult Error()
        {
            return View(new TemplateModel());
        }
    }
}
