/*
 * Serves the pages for viewing, listing, adding, editing and deleting Active Directory contacts.
 * Each action calls the one service client held in a field and hands its result to a view, a
 * partial view or a redirect. Listing happens in two steps: Index renders the page with a search
 * model holding the organization id and name, and ListActiveDirectoryContacts fills the list from
 * a posted search model. Writes end in redirects to Index or Dashboard, and only the add form
 * shows itself again when it fails.
 */
using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Controllers;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// A read-only session lets requests from the same session run without taking the exclusive
    /// session lock.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ActiveDirectoryContactsController : BaseController
    {
        /// <summary>
        /// The constructor creates this once per controller instance, and every action goes through
        /// it.
        /// </summary>
        private readonly ActiveDirectoryContactsServiceClient _activeDirectoryContactsServiceClient;

        #region Construction

        public ActiveDirectoryContactsController()
        {
            _activeDirectoryContactsServiceClient = new ActiveDirectoryContactsServiceClient();
        }
        #endregion

        #region Public

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult Dashboard(int id, string subOuName = "")
        {
            // The sub-OU name reaches the view unchanged, and is empty when the request has none.
            ViewBag.SubOuName = subOuName;
            return View(_activeDirectoryContactsServiceClient.GetActiveDirectoryContact(id));
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int organizationId, string organizationName, bool fromSubOus = false, string subOuName = "")
        {
            // These flags reach the view only through ViewBag; the search model carries just the
            // organization id and name.
            ViewBag.FromSubOus = fromSubOus;
            ViewBag.SubOuName = subOuName;
            return View(new Models.ActiveDirectory.ActiveDirectoryObjectSearchModel { OrganizationId = organizationId, OrganizationName = organizationName });
        }

        public PartialViewResult ListActiveDirectoryContacts(Models.ActiveDirectory.ActiveDirectoryObjectSearchModel searchModel)
        {
            // The organization id is also put in ViewBag, so the partial has it apart from the
            // returned list.
            ViewBag.OrganizationId = searchModel.OrganizationId;
            return PartialView(_activeDirectoryContactsServiceClient.GetAllActiveDirectoryContacts(searchModel));
        }

        [ValidateRights("ActiveDirectoryObject-AddActiveDirectoryContact", PermissionActions.Alert)]
        [LayoutInjecter(Layouts.Detail)]
        public ViewResult AddActiveDirectoryContact(int organizationId, string ouPath)
        {
            // The organization and OU path from the query are pre-filled so that the form posts
            // them back with the new contact.
            return View(new Models.ActiveDirectory.ActiveDirectoryContactModel { OrganizationId = organizationId, OU = ouPath });
        }

        [HttpPost]
        public ActionResult AddActiveDirectoryContact(Models.ActiveDirectory.ActiveDirectoryContactModel model)
        {
            // Invalid input skips the service call and falls through to the 400 response below.
            if (ModelState.IsValid)
            {
                var result = _activeDirectoryContactsServiceClient.AddActiveDirectoryContact(model);
                if (!result.OperationFailed())
                {
                    // When the result has no Data, the confirmation message is null.
                    SetConfirmationMessage((string)result.Data?["Message"]);
                    return RedirectToAction("Index", new { organizationId = model.OrganizationId });
                }
                ViewBag.Error = result.ErrorList[0].Message;
            }
            // This is reached both when validation fails and when the service reports a failure,
            // so the form is shown again with the entered values.
            Response.StatusCode = (int)System.Net.HttpStatusCode.BadRequest;
            return View(model);
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditActiveDirectoryUser(int id)
        {
            var contact = _activeDirectoryContactsServiceClient.GetActiveDirectoryContact(id);
            // The edit model gets only the id, organization, display name and email, and the
            // contact's Email becomes EmailAddress.
            return View(new Models.ActiveDirectory.EditActiveDirectoryContactModel { ContactId = id, OrganizationId = contact.OrganizationId, DisplayName = contact.DisplayName, EmailAddress = contact.Email });
        }

        [HttpPost]
        public ActionResult UpdateGeneralProfile(Models.ActiveDirectory.EditActiveDirectoryContactModel model)
        {
            _activeDirectoryContactsServiceClient.UpdateGeneralProfile(model);
            // The service outcome is not checked here, so the same contact's dashboard follows
            // either way.
            return RedirectToAction("Dashboard", new { id = model.ContactId });
        }

        public ActionResult DeleteActiveDirectoryContact(int id)
        {
            // The contact is read before it is deleted so that its organization id is still there
            // for the redirect.
            var contact = _activeDirectoryContactsServiceClient.GetActiveDirectoryContact(id);
            _activeDirectoryContactsServiceClient.DeleteActiveDirectoryContact(id);
            return RedirectToAction("Index", new { organizationId = contact.OrganizationId });
        }

        public ActionResult ActiveDirectoryContactGeneralProfile(int contactId)
        {
            return PartialView(_activeDirectoryContactsServiceClient.GetActiveDirectoryContact(contactId));
        }


        #endregion

        #region Helpers
        #endregion
    }
}
