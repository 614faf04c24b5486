using System.IO;
using System.Web.Mvc;

namespace BRARENEX.Web.Controllers
{
    /// <summary>What the Exchange recipient pages (dynamic lists, mail contacts) call as inherited.</summary>
    public abstract partial class BaseController
    {
        /// <summary>The partial view rendered with the model, as the HTML an AJAX answer carries.</summary>
        protected string RenderRazorViewToString(string viewName, object model)
        {
            ViewData.Model = model;
            using (var writer = new StringWriter())
            {
                var view = ViewEngines.Engines.FindPartialView(ControllerContext, viewName);
                view.View.Render(new ViewContext(ControllerContext, view.View, ViewData, TempData, writer), writer);
                view.ViewEngine.ReleaseView(ControllerContext, view.View);
                return writer.ToString();
            }
        }
    }
}
