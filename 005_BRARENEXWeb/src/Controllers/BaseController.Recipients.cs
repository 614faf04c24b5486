using System.IO;
using System.Web.Mvc;

namespace BRARENEX.Web.Controllers
{
    /// <summary>What the Exchange recipient pages (dynamic lists, mail contacts) call as inherited.</summary>
    public abstract partial class BaseController
    {
        /// <summary>The signed-in user (loggedInUser under the name the contact pages read).</summary>
        protected Models.User.UserDetailsModel LoggedInUser => GetLoggedInUser();

        /// <summary>The signed-in user's rights that the organization's pages show their actions by.</summary>
        protected void FetchUserRights(int organizationId)
        {
            ViewBag.OrganizationId = organizationId;
            ViewBag.UserPermissions = GetUserPermissions();
        }

        /// <summary>The contact page's frame: its title, organization and the contact's id for the page's links.</summary>
        protected void PrepareViewModelForDashboardContainer(Models.Exchange.ExchangeMailContactModel model)
        {
            ViewBag.Title = model.MailContact?.DisplayName;
            ViewBag.MailContactId = model.MailContact?.MailContactId;
            FetchUserRights(model.OrganizationId);
        }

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
