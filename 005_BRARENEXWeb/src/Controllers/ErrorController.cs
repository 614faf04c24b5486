using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// The page the actions send a user to when the signed-in user may not open what was asked.
    /// </summary>
    public class ErrorController : BaseController
    {
        [LayoutInjecter(Layouts.Error)]
        public ActionResult RestrictAccess()
        {
            return View(new TemplateModel());
        }
    }
}
