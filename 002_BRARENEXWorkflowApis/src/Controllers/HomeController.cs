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
    }
}
