/*
 * Serves the pages and JSON endpoints for Exchange mail contacts in an organization: listing, the
 * dashboard, adding one contact or many at once, editing settings and sender lists, managing email
 * addresses, enabling or disabling, and deleting. Every action hands the work to
 * ExchangeMailContactServiceClient and reads the response's Data, cast to the model it expects. A
 * null result usually sends the user back to the Organization index. Page actions call the base
 * FetchUserRights with the organization id before rendering, and values that must survive a
 * redirect, such as error messages and checked bulk rows, travel through TempData.
 */
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using System;
using System.Web.Mvc;
using BRARENEX.Web.Models.Exchange;
using System.Collections.Generic;
using BRARENEX.Web.Common.Utilities;
using System.Web;
using System.Linq;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session access means requests to this controller never take the exclusive session
    /// lock, so requests from the same session can run side by side.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ExchangeMailContactController : BaseController
    {
        private readonly ExchangeMailContactServiceClient _exchangeMailContactServiceClient;
        private readonly PermissionsServiceClient _permissionsServiceClient;
        /// <summary>
        /// MVC builds a controller for each request, so each request gets its own pair of service
        /// clients.
        /// </summary>
        public ExchangeMailContactController()
        {
            _exchangeMailContactServiceClient = new ExchangeMailContactServiceClient();
            _permissionsServiceClient = new PermissionsServiceClient();
        }
        /// <summary>
        /// If the service returns no contact, the user is sent to the Organization index and no
        /// dashboard is shown. Title and Id come from the nested MailContact, while rights are
        /// fetched for the organization that owns the contact.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult MailContactDashboard(int mailContactId)
        {
            ExchangeMailContactModel exchangeMailContact = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContact(mailContactId).Data;

            if (exchangeMailContact == null)
            {
                return RedirectToAction("Index", "Organization");
            }
            ViewBag.MailContactId = mailContactId;
            ViewBag.Type = "General";
            ViewBag.Title = exchangeMailContact.MailContact.DisplayName;
            ViewBag.PageTitle = "Mail Contact Dashboard";
            ViewBag.Id = exchangeMailContact.MailContact.MailContactId;
            base.FetchUserRights(exchangeMailContact.OrganizationId);
            return View(exchangeMailContact);
        }

        /// <summary>
        /// The list's organization is chosen in one of two ways. With no organizationName, it is
        /// the organization of the first contact returned for organizationId. With a name, it is
        /// the contact whose OrganizationMSOLId matches that name.
        /// </summary>
        [ValidateRights("ExchangeMailContact-GetAllExchangeMailContacts", PermissionActions.Alert)]
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int organizationId, string organizationName = "")
        {
            ExchangeMailContactModel model = null;

            // If the bound organizationName equals the raw query-string value, it is passed
            // through URLEncryptManager.EncryptURL and the browser is redirected to
            // /Organization/MailContacts carrying that value. Any other non-empty value is passed
            // through DecryptURL before matching.
            if (organizationName != "")
            {
                if (organizationName == Request.QueryString["organizationName"])//Check if plain organization name match with URL Query String
                {
                    organizationName = URLEncryptManager.EncryptURL(organizationName);
                    var returnUrl = "/Organization/MailContacts?organizationId=" + organizationId + "&organizationName=" + organizationName;
                    return Redirect(returnUrl);
                }
                else
                    organizationName = URLEncryptManager.DecryptURL(organizationName);
            }
            // This list serves only to pick the organization. The model actually rendered is
            // fetched again with GetExchangeMailContacts.
            var items = _exchangeMailContactServiceClient.GetAllExchangeMailContacts(organizationId).Data as List<ExchangeMailContactModel>;
            if (organizationName == null || organizationName == "")
            {
                // If the list is empty, model stays null and the redirect below is taken.
                if (items.Count > 0)
                {
                    organizationId = items[0].OrganizationId;
                    model = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContacts(items[0].OrganizationId).Data;
                    // This is the initial grid state: sorted by DisplayName with sort order 0,
                    // first page (Skip 0), 10 rows per page. ListMailContacts later receives the
                    // same fields for paging and sorting.
                    model.MailContactSearch = new ExchangeMailContactSearchModel()
                    {
                        OrganizationId = organizationId,
                        SortingField = "DisplayName",
                        PageSize = 10,
                        Skip = 0,
                        SortingOrder = 0
                    };
                }
            }
            else
            {
                // Matching ignores case, so the name "ABC" matches an OrganizationMSOLId of "abc".
                // When several contacts share the id, the first match supplies OrganizationId. If
                // none match, model stays null.
                if (items.Exists(item => item.OrganizationMSOLId.ToLower() == organizationName.ToLower()))
                {
                    var newItem = items.Where(n => n.OrganizationMSOLId.ToLower() == organizationName.ToLower()).FirstOrDefault();
                    organizationId = newItem.OrganizationId;
                    model = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContacts(newItem.OrganizationId).Data;
                    model.MailContactSearch = new ExchangeMailContactSearchModel()
                    {
                        OrganizationId = organizationId,
                        SortingField = "DisplayName",
                        PageSize = 10,
                        Skip = 0,
                        SortingOrder = 0
                    };
                }
            }
            // organizationId may have been replaced by the matched contact's organization above,
            // so rights are fetched for the organization actually shown.
            base.FetchUserRights(organizationId);
            // This route carries only organizationId, without the name, so the next request takes
            // the branch that picks the first contact's organization.
            if (model == null)
                return RedirectToAction("Index", "ExchangeMailContact", new { organizationId = organizationId });

            return View(model);
        }
        /// <summary>
        /// Refreshes only the list partial. The posted search model carries the organization id
        /// together with the paging and sorting fields, and all of it is forwarded to the service.
        /// </summary>
        public PartialViewResult ListMailContacts(ExchangeMailContactSearchModel mailContactSearch)
        {
            ViewBag.OrganizationId = mailContactSearch.OrganizationId;
            return PartialView("_ListPartial", _exchangeMailContactServiceClient.GetExchangeMailContacts(mailContactSearch.OrganizationId, mailContactSearch).Data);
        }

        /// <summary>
        /// An error put into TempData by a failed POST below lasts for this one request, and is
        /// copied into ViewBag so the form can show it.
        /// </summary>
        [HttpGet]
        [ValidateRights("ExchangeMailContact-AddExchangeMailContact", PermissionActions.Alert)]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddMailContact(int organizationId)
        {
            if (TempData["Error"] != null)
            {
                @ViewBag.Error = TempData["Error"] as string;
            }
            base.FetchUserRights(organizationId);
            return View(new ExchangeMailContactModel() { OrganizationId = organizationId });
        }
        /// <summary>
        /// CreatedBy is always stamped from the logged-in user, never from posted data. If the
        /// response's Data is not an ExchangeMailContactModel, the add counts as failed: the
        /// service message goes to TempData and the user is redirected to the GET form.
        /// </summary>
        [HttpPost]
        public ActionResult AddMailContact(ExchangeMailContactModel mailContactModel)
        {
            if (ModelState.IsValid)
            {
                mailContactModel.CreatedBy = this.LoggedInUser.UserId;
                var response = _exchangeMailContactServiceClient.AddExchangeMailContact(mailContactModel);
                var returnedObject = response.Data as ExchangeMailContactModel;
                if (returnedObject == null)
                {
                    TempData["Error"] = response.Message;
                    return RedirectToAction("AddMailContact", new { organizationId = mailContactModel.OrganizationId });
                }
                // On success the user lands on the dashboard of the contact just created,
                // identified by the id the service returned.
                return RedirectToAction("MailContactDashboard", new { mailContactId = returnedObject.MailContact.MailContactId });

            }
            // When model validation fails, the service is never called and the view is rendered
            // with no model.
            return View();
        }
        /// <summary>
        /// Landing page for bulk adding. CheckFeasibility redirects here and puts its error message
        /// under the "Error" key, which is the key read here.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddBulkMailContact(int organizationId)
        {
            if (TempData["Error"] != null)
            {
                @ViewBag.Error = TempData["Error"] as string;
            }
            base.FetchUserRights(organizationId);
            return View(new ExchangeBulkMailContact() { OrganizationId = organizationId });
        }
        /// <summary>
        /// The model carries only the organization id, for the Browse layout's file picker.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult BrowseCSVFile(int organizationId)
        {
            ExchangeBulkMailContact model = new ExchangeBulkMailContact() { OrganizationId = organizationId };
            base.FetchUserRights(organizationId);
            return View(model);
        }
        /// <summary>
        /// The service checks the named file for the organization. On success, valid and invalid
        /// rows are each reduced to one row per EmailAddress. On failure, an empty list model is
        /// rendered in their place.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult CheckBulkMailContactFeasibility(string fileName, int organizationId)
        {
            var response = _exchangeMailContactServiceClient.CheckBulkMailContactFeasibility(fileName, organizationId);
            ViewBag.OrganizationId = organizationId;
            var model = new ExchangeBulkMailContactListModel();

            if (response.Code == BRARENEX.Common.ResponseCodes.Success)
            {
                model = response.Data as ExchangeBulkMailContactListModel;

                // GroupBy keeps the order in which addresses first appear, and First keeps the
                // earliest row of each group. Rows a@x, b@x, a@x become a@x, b@x. Addresses that
                // differ in case stay separate.
                model.ValidMailContacts = model.ValidMailContacts.GroupBy(n => n.EmailAddress).Select(n => n.First()).ToList();
                model.InvalidMailContacts = model.InvalidMailContacts.GroupBy(n => n.EmailAddress).Select(n => n.First()).ToList();
            }
            base.FetchUserRights(organizationId);
            return View(model);
        }
        /// <summary>
        /// Sends the checked list to the service. Success leads to the contact list for the
        /// organization, and any other response code leads back to the bulk add page.
        /// </summary>
        [HttpPost]
        public ActionResult SaveBulkMailContact(ExchangeBulkMailContactListModel model)
        {
            var responseModel = _exchangeMailContactServiceClient.SaveBulkMailContact(model);

            if (responseModel.Code == BRARENEX.Common.ResponseCodes.Success)
            {
                return RedirectToAction("Index", new { organizationId = model.OrganizationId });
            }
            else
            {
                return RedirectToAction("AddBulkMailContact", new { organizationId = model.OrganizationId });
            }
        }
        /// <summary>
        /// Only the name of the first posted file is sent to the service, not the file's content.
        /// The checked rows are saved in TempData and the browser is redirected to
        /// AddBulkMailContact. If no files are posted, nothing is stored before the redirect.
        /// </summary>
        public ActionResult CheckFeasibility(IEnumerable<HttpPostedFileBase> files, int organizationId)
        {
            if (files != null)
            {
                var fileName = files.First().FileName;
                var response = _exchangeMailContactServiceClient.CheckBulkMailContactFeasibility(fileName, organizationId);
                ViewBag.OrganizationId = organizationId;
                var model = new ExchangeBulkMailContactListModel();

                if (response.Code == BRARENEX.Common.ResponseCodes.Success)
                {
                    model = response.Data as ExchangeBulkMailContactListModel;

                    // This applies the same one-row-per-address rule as
                    // CheckBulkMailContactFeasibility, so both paths give the same row sets.
                    model.ValidMailContacts = model.ValidMailContacts.GroupBy(n => n.EmailAddress).Select(n => n.First()).ToList();
                    model.InvalidMailContacts = model.InvalidMailContacts.GroupBy(n => n.EmailAddress).Select(n => n.First()).ToList();
                }
                // These entries are stored even when the check failed, in which case they hold the
                // defaults of an empty ExchangeBulkMailContactListModel.
                TempData["ColumnCount"] = model.ColumnCount;
                TempData["ValidMailContacts"] = model.ValidMailContacts;
                TempData["InvalidMailContacts"] = model.InvalidMailContacts;
                TempData["ErrorMessage"] = model.ErrorMessage;

                // The message is copied under "Error" as well because AddBulkMailContact reads
                // only that key for its ViewBag.Error.
                if (!String.IsNullOrEmpty(model.ErrorMessage))
                {
                    TempData["Error"] = model.ErrorMessage;
                }
            }

            return RedirectToAction("AddBulkMailContact", new { organizationId = organizationId });
        }
        /// <summary>
        /// The data comes from the general-properties call, and the view gets only the nested
        /// MailContact. The wrapper goes to PrepareViewModelForDashboardContainer first.
        /// </summary>
        public ActionResult EditMailContactGeneralSettings(int mailContactId)
        {

            var exchangeMailContactModel = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContactGeneralProperties(mailContactId).Data;
            if (exchangeMailContactModel == null)
            {
                return RedirectToAction("Index", "Organization");
            }
            PrepareViewModelForDashboardContainer(exchangeMailContactModel);
            return View(exchangeMailContactModel.MailContact);
        }
        /// <summary>
        /// The service response is ignored, so the user returns to the dashboard whether or not the
        /// edit succeeded.
        /// </summary>
        [HttpPost]
        public ActionResult EditMailContactGeneralSettings(ExchangeEditMailContactGeneralPropertiesModel model)
        {
            _exchangeMailContactServiceClient.EditExchangeMailContactGeneralProperties(model);
            return RedirectToAction("MailContactDashboard", new { mailContactId = @model.MailContactId });
        }

        /// <summary>
        /// This mirrors the general-settings page, but the data comes from the advanced-properties
        /// service call.
        /// </summary>
        public ActionResult EditMailContactAdvancedSettings(int mailContactId)
        {
            var exchangeMailContactModel = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContactAdvancedProperties(mailContactId).Data;
            if (exchangeMailContactModel == null)
            {
                return RedirectToAction("Index", "Organization");
            }

            PrepareViewModelForDashboardContainer(exchangeMailContactModel);
            return View(exchangeMailContactModel.MailContact);

        }
        /// <summary>
        /// As with general settings, the response is ignored and the user always returns to the
        /// dashboard.
        /// </summary>
        [HttpPost]
        public ActionResult EditMailContactAdvancedSettings(ExchangeEditMailContactAdvancedPropertiesModel model)
        {
            _exchangeMailContactServiceClient.EditExchangeMailContactAdvancedProperties(model);
            return RedirectToAction("MailContactDashboard", new { mailContactId = @model.MailContactId });
        }

        /// <summary>
        /// The contact is loaded first to learn its OrganizationId, which the redirect needs once
        /// the contact is removed. If the contact is missing, removal is skipped and the user goes
        /// to the Organization index.
        /// </summary>
        public ActionResult DeleteMailContact(int mailContactId)
        {

            var exchangeMailContactModel = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContact(mailContactId).Data;
            if (exchangeMailContactModel == null)
            {
                return RedirectToAction("Index", "Organization");
            }
            _exchangeMailContactServiceClient.RemoveExchangeMailContact(mailContactId);
            return RedirectToAction("Index", "ExchangeMailContact", new { organizationId = exchangeMailContactModel.OrganizationId });
        }

        /// <summary>
        /// The rejected-senders page loads the contact through the general-properties call, then
        /// prepares the view like the edit pages.
        /// </summary>
        public ActionResult MailContactRejectedSenders(int mailContactId)
        {
            var exchangeMailContactModel = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContactGeneralProperties(mailContactId).Data;
            if (exchangeMailContactModel == null)
            {
                return RedirectToAction("Index", "Organization");
            }

            PrepareViewModelForDashboardContainer(exchangeMailContactModel);
            return View(exchangeMailContactModel.MailContact);

        }
        /// <summary>
        /// The posted model names its own MailContactId, which is used for the redirect back to the
        /// dashboard. The service result is ignored.
        /// </summary>
        [HttpPost]
        public ActionResult MailContactRejectedSenders(MailContactRejectedSenderModel rejectedSender)
        {
            _exchangeMailContactServiceClient.EditExchangeMailContactRejectedSenders(rejectedSender);
            return RedirectToAction("MailContactDashboard", new { mailContactId = @rejectedSender.MailContactId });
        }

        /// <summary>
        /// The accepted-senders page loads the contact the same way as the rejected-senders page.
        /// </summary>
        public ActionResult MailContactAcceptedSenders(int mailContactId)
        {
            var exchangeMailContactModel = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContactGeneralProperties(mailContactId).Data;
            if (exchangeMailContactModel == null)
            {
                return RedirectToAction("Index", "Organization");
            }

            PrepareViewModelForDashboardContainer(exchangeMailContactModel);
            return View(exchangeMailContactModel.MailContact);

        }
        /// <summary>
        /// The response is ignored here as well, and the user always returns to the dashboard.
        /// </summary>
        [HttpPost]
        public ActionResult MailContactAcceptedSenders(MailContactAcceptedSenderModel acceptedSender)
        {
            _exchangeMailContactServiceClient.EditExchangeMailContactAcceptedSenders(acceptedSender);
            return RedirectToAction("MailContactDashboard", new { mailContactId = @acceptedSender.MailContactId });
        }

        /// <summary>
        /// isDisabled is flipped into IsActive, so isDisabled=true stores IsActive=false. The whole
        /// loaded MailContact is sent to the service, not just the flag.
        /// </summary>
        public ActionResult EnDisableMailContact(int mailContactId, bool isDisabled)
        {

            var exchangeMailContactModel = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContact(mailContactId).Data;

            if (exchangeMailContactModel == null)
            {
                return RedirectToAction("Index", "Organization");
            }
            exchangeMailContactModel.MailContact.IsActive = !isDisabled;
            _exchangeMailContactServiceClient.EnDisableExchangeMailContact(exchangeMailContactModel.MailContact);
            return RedirectToAction("MailContactDashboard", new { mailContactId = mailContactId });
        }


        /// <summary>
        /// formId picks the data source. "AddMailContactsFromActiveDirectory" loads a contact list
        /// for id, and "ImportMailContactsFromActiveDirectory" loads recipients for a user mailbox
        /// id. Any other formId, or an id of 0, redirects to Shared/NotAuthorized, with area
        /// cleared so the link resolves outside any area.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetRecipients(int id, string formId = "")
        {
            if (TempData["OrgName"] != null)
            {
                ViewBag.OrgName = TempData["OrgName"];
            }
            if (id != 0 && formId == "AddMailContactsFromActiveDirectory")
            {
                var model = _exchangeMailContactServiceClient.GetAllContactsForExchangeMailContact(id).Data as List<ExchangeMailContactModel>;
                return View(model);
            }
            if (id != 0 && formId == "ImportMailContactsFromActiveDirectory")
            {
                var model = _exchangeMailContactServiceClient.GetAllMailContactsForUserMailbox(id).Data as UserMailboxRecipientsModel;
                return View(model);
            }
            return RedirectToAction("NotAuthorized", "Shared", new { area = "" });
        }

        /// <summary>
        /// The recipients already chosen arrive as one comma-joined string in the first element of
        /// ExistingMailContacts. Each piece is removed from the mailbox's list of existing
        /// contacts. For example, "a,b" against [a, b, c] leaves [c]. Matching is exact and
        /// case-sensitive, and no spaces are trimmed.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ListRecipients(UserMailboxRecipientsModel recipientsModel)
        {
            if (TempData["OrgName"] != null)
            {
                ViewBag.OrgName = TempData["OrgName"] as string;
            }
            var model = _exchangeMailContactServiceClient.GetAllMailContactsForUserMailbox(recipientsModel.UserMailboxId).Data as UserMailboxRecipientsModel;

            if (recipientsModel.ExistingMailContacts != null && recipientsModel.ExistingMailContacts.Count > 0)
            {
                string[] existingRecipients = recipientsModel.ExistingMailContacts[0].Split(',');
                model.ExistingMailContacts = model.ExistingMailContacts.Where(recipients => !existingRecipients.Contains(recipients)).ToList();
            }
            return PartialView("_SelectRecipientsPartial", model);
        }
        /// <summary>
        /// A status message from an earlier request, if one is present in TempData, is passed to
        /// the view before the contact is loaded.
        /// </summary>
        public ActionResult EditMailContactEmailAddresses(int mailContactId)
        {
            if (TempData["Status"] != null)
            {
                ViewBag.Status = TempData["Status"];
            }
            ExchangeMailContactModel exchangeMailContactModel = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContact(mailContactId).Data;
            if (exchangeMailContactModel == null)
            {
                return RedirectToAction("Index", "Organization");
            }
            PrepareViewModelForDashboardContainer(exchangeMailContactModel);
            return View(exchangeMailContactModel.MailContact);
        }

        /// <summary>
        /// The IsExchangeContact flag comes from one service call and the address list from a
        /// second call, and the partial receives both.
        /// </summary>
        public PartialViewResult ListMailContactEmailAddresses(int mailContactId)
        {
            var exchangeMailContact = (ExchangeMailContactModel)_exchangeMailContactServiceClient.GetExchangeMailContact(mailContactId).Data;
            ViewBag.isExchangeContact = exchangeMailContact.IsExchangeContact;
            return this.PartialView("_MailContactEmailAddressesListPartial", _exchangeMailContactServiceClient.GetExchangeMailContactEmailAddresses(mailContactId).Data);
        }

        /// <summary>
        /// EntityId holds the mail contact id. organizationMSOLId is optional and defaults to an
        /// empty string. The service's ResponseModel is returned as JSON, and AllowGet lets this
        /// endpoint answer GET requests.
        /// </summary>
        public JsonResult AddMailContactEmailAddresses(int mailContactId, string emailaddress, string organizationMSOLId = "")
        {

            var mailContactEmailAddress = new ExchangeMailContactEmailAddressModel();
            mailContactEmailAddress.EntityId = mailContactId;
            mailContactEmailAddress.EmailAddress = emailaddress;
            mailContactEmailAddress.OrganizationMSOLId = organizationMSOLId;
            var responseObject = (ResponseModel)_exchangeMailContactServiceClient.AddExchangeMailContactEmailAddresses(mailContactEmailAddress);
            return Json(responseObject, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// This builds the same model as AddMailContactEmailAddresses and calls the service's
        /// remove operation instead.
        /// </summary>
        public JsonResult DeleteMailContactEmailAddresses(int mailContactId, string emailaddress, string organizationMSOLId = "")
        {
            var mailContactEmailAddress = new ExchangeMailContactEmailAddressModel();
            mailContactEmailAddress.EntityId = mailContactId;
            mailContactEmailAddress.EmailAddress = emailaddress;
            mailContactEmailAddress.OrganizationMSOLId = organizationMSOLId;
            var responseObject = (ResponseModel)_exchangeMailContactServiceClient.RemoveExchangeMailContactEmailAddresses(mailContactEmailAddress);
            return Json(responseObject, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// This builds the same model and asks the service to make the given address the contact's
        /// primary address.
        /// </summary>
        public JsonResult SetPrimaryMailContactEmailAddresses(int mailContactId, string emailaddress, string organizationMSOLId = "")
        {
            var mailContactEmailAddress = new ExchangeMailContactEmailAddressModel();
            mailContactEmailAddress.EntityId = mailContactId;
            mailContactEmailAddress.EmailAddress = emailaddress;
            mailContactEmailAddress.OrganizationMSOLId = organizationMSOLId;
            var responseObject = (ResponseModel)_exchangeMailContactServiceClient.SetExchangeMailContactAsPrimaryEmailAddress(mailContactEmailAddress);
            return Json(responseObject, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// This builds the same model and passes it to AddAsExternalMailContactEmailAddresses,
        /// again returning the response as JSON over GET.
        /// </summary>
        public JsonResult SetAsExternalMailContactEmailAddresses(int mailContactId, string emailaddress, string organizationMSOLId = "")
        {
            var mailContactEmailAddress = new ExchangeMailContactEmailAddressModel();
            mailContactEmailAddress.EntityId = mailContactId;
            mailContactEmailAddress.EmailAddress = emailaddress;
            mailContactEmailAddress.OrganizationMSOLId = organizationMSOLId;
            var responseObject = (ResponseModel)_exchangeMailContactServiceClient.AddAsExternalMailContactEmailAddresses(mailContactEmailAddress);
            return Json(responseObject, JsonRequestBehavior.AllowGet);
        }
    }
}
