using System.Linq;
using System.Web.Mvc;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Holds Home Controller
    /// </summary>
    public class HomeController : Controller
    {
        /// <summary>
        /// Index
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            // This renders the default view for Index; no model is passed.
            return View();
        }

        /// <summary>The resource lists (the panel's plans) that the Office 365 sync reads.</summary>
        public Models.Provisioning.ResourceListDto GetResourcesLists() => new Models.Provisioning.ResourceListDto
        {
            HCPlans = new BRARENEX.DAL.Core.UnitOfWork().Repository<BRARENEX.DAL.Entities.Plan>().Where(x => !x.IsDisabled).ToList()
        };
    }
}
