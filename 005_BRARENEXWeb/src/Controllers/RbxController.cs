using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Server backup (Rbx): the server list page (the precompiled view Rbx/Index) and its grid.
    /// </summary>
    public class RbxController : BaseController
    {
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index()
        {
            return View(new TemplateModel());
        }

        [ChildActionOnly]
        public ActionResult ListRbxServers()
        {
            return PartialView("_ListRbxServers", new RbxServiceClient().ListRbxServers());
        }
    }
}
