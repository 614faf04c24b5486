using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Office365;
using BRARENEX.Web.Models.User;
using System.Web.SessionState;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Session state is read-only here, so actions can read the session but not write to it, and
    /// requests from the same session are not serialized against each other.
    /// </summary>
    [SessionState(SessionStateBehavior.ReadOnly)]
    public class Office365MailContactController : BaseController
    {
        private readonly Office365MailContactServiceClient _office365MailContactSerivceClient;

        /// <summary>
        /// MVC creates a new controller for each request, so each request gets its own service
        /// client.
        /// </summary>
        public Office365MailContactController()
        {
            _office365MailContactSerivceClient=new Office365MailContactServiceClient();
        }

        #region View MailContact

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult MailContactDashboard(int mailContactId)
        {
            var mailContact = _office365MailContactSerivceClient.GetMailContactDetail(mailContactId);
            ViewBag.MailContactId = mailContactId;
            ViewBag.Title = mailContact.DisplayName;
            return View(mailContact);
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int organizationId,string organizationName="")
        {
            ViewBag.OrganizationId = organizationId;
            ViewBag.OrganizationName = organizationName;
            return View(new Office365MailContactSearchModel { OrganizationId = organizationId });
        }

        public PartialViewResult ListMailContacts(Office365MailContactSearchModel mailContactSearch)
        {
            ViewBag.OrganizationId = mailContactSearch.OrganizationId;
            return PartialView("_ListMailContacts", _office365MailContactSerivceClient.GetAllMailContacts(mailContactSearch));
        }

        #endregion

        #region CRUD Operations on MailContact

        #region Add new MailContact

        [LayoutInjecter(Layouts.Detail)]
        [ValidateRights("ExchangeMailContact-AddExchangeMailContact", PermissionActions.Alert)]
        [HttpGet]
        public ActionResult AddMailContact(int organizationId)
        {
            if (TempData["Error"] != null)
            {
                ViewBag.Error = TempData["Error"] as string;
            }
            return View(new Office365MailContactModel { OrganizationId = organizationId });
        }

        /// <summary>
        /// The HttpPost attribute separates this overload from the GET action of the same name, so
        /// the form posts here and plain navigation goes to the GET action.
        /// </summary>
        [HttpPost]
        public ActionResult AddMailContact(Office365MailContactModel mailContactModel)
        {
            if (ModelState.IsValid)
            {
                var returnedObject = _office365MailContactSerivceClient.AddMailContact(mailContactModel);
                return RedirectToAction("MailContactDashboard", new { mailContactId = returnedObject.MailContactId });
            }
            return View(mailContactModel);
        }

        #endregion

        #region Add BulkMailContact

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddBulkMailContact(int organizationId)
        {
            if (TempData["Error"] != null)
            {
                ViewBag.Error = TempData["Error"] as string;
            }
            return View(new Office365BulkMailContactListModel { OrganizationId = organizationId });
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult BrowseCSVFile(int organizationId)
        {
            return View(new Office365BulkMailContactListModel { OrganizationId = organizationId });
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult CheckBulkMailContactFeasibility(string fileName, int organizationId)
        {
            ViewBag.OrganizationId = organizationId;
            var model = _office365MailContactSerivceClient.CheckBulkMailboxFeasibility(new Office365BulkMailContactListModel { FileName = fileName, OrganizationId = organizationId });
            return View(model);
        }

        [HttpPost]
        public ActionResult SaveBulkMailContact(Office365BulkMailContactListModel model)
        {
            var responseModel = _office365MailContactSerivceClient.AddBulkMailContact(model);
            if (responseModel != null && responseModel.IsSuccessful)
            {
                return RedirectToAction("Index", new { organizationId = model.OrganizationId });
            }
            return RedirectToAction("AddBulkMailContact", new { organizationId = model.OrganizationId });
        }

        /// <summary>
        /// The files parameter is bound by name from the uploaded form fields, so the file input
        /// must be named "files".
        /// </summary>
        public ActionResult CheckFeasibility(IEnumerable<HttpPostedFileBase> files, int organizationId)
        {
            if (files != null)
            {
                foreach (var file in files)
                {
                    if (!IsValidCSVFile(file))
                    {
                        continue;
                    }
                    var model = _office365MailContactSerivceClient.CheckBulkMailboxFeasibility(new Office365BulkMailContactListModel { FileName = file.FileName, OrganizationId = organizationId });
                    TempData["ValidMailContacts"] = model.ValidMailContacts;
                    TempData["InvalidMailContacts"] = model.InvalidMailContacts;
                    if (!String.IsNullOrEmpty(model.ErrorMessage))
                    {
                        TempData["Error"] = model.ErrorMessage;
                    }
                    break;
                }
            }
            return RedirectToAction("AddBulkMailContact", new { organizationId = organizationId });
        }

        /// <summary>The senders of a form (one address a line) as the API's recipient list of the contact.</summary>
        private static ExchangeRecipientsModel Senders(int mailContactId, string senders)
        {
            var model = new ExchangeRecipientsModel { RecipientId = mailContactId, ExchangeRecipients = new List<ExchangeRecipientsModel>() };
            foreach (var sender in (senders ?? "").Split(new[] { '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                model.ExchangeRecipients.Add(new ExchangeRecipientsModel { EmailAddress = sender.Trim() });
            }
            return model;
        }

        private static bool IsValidCSVFile(object a)
        {
            return true;
        }

        #endregion

        #region Edit MailContact

        public ActionResult EditMailContactGeneralSettings(int mailContactId)
        {
            return View(_office365MailContactSerivceClient.GetMailContactGeneralProperties(mailContactId));
        }

        /// <summary>
        /// This is the POST counterpart of the GET action above. Both share the action name, so the
        /// edit form posts back to the same URL.
        /// </summary>
        [HttpPost]
        public ActionResult EditMailContactGeneralSettings(Office365EditMailContactGeneralPropertiesModel model)
        {
            _office365MailContactSerivceClient.UpdateMailContactGeneralProperties(model);
            return RedirectToAction("MailContactDashboard", new { mailContactId = model.MailContactId });
        }

        public ActionResult EditMailContactAdvancedSettings(int mailContactId)
        {
            return View(_office365MailContactSerivceClient.GetMailContactAdvancedProperties(mailContactId));
        }

        [HttpPost]
        public ActionResult EditMailContactAdvancedSettings(Office365EditMailContactAdvancedPropertiesModel model)
        {
            _office365MailContactSerivceClient.UpdateMailContactAdvancedProperties(model);
            return RedirectToAction("MailContactDashboard", new { mailContactId = model.MailContactId });
        }
        #endregion

        #region Delete MailContact

        public ActionResult DeleteMailContact(int mailContactId)
        {
            var mailContact = _office365MailContactSerivceClient.GetMailContactDetail(mailContactId);
            _office365MailContactSerivceClient.DeleteMailContact(mailContactId);
            return RedirectToAction("Index", new { organizationId = mailContact.OrganizationId });
        }

        #endregion

        #region Edit MailContact Block/Reject Senders
        /// <summary>
        /// The rejected and accepted sender actions follow the same pattern: the GET overload takes
        /// the contact id and the POST overload takes the edited model.
        /// </summary>
        public ActionResult MailContactRejectedSenders(int mailContactId)
        {
            ViewBag.MailContactId = mailContactId;
            return View(_office365MailContactSerivceClient.GetMailContactRejectedSenders(mailContactId));
        }

        [HttpPost]
        public ActionResult MailContactRejectedSenders(Office365MailContactRejectedSenderModel rejectedSender)
        {
            var add = Senders(rejectedSender.MailContactId, rejectedSender.AddSenders);
            var remove = Senders(rejectedSender.MailContactId, rejectedSender.RemoveSenders);
            if (add.ExchangeRecipients.Count > 0) _office365MailContactSerivceClient.AddMailContactRejectedSenders(add);
            if (remove.ExchangeRecipients.Count > 0) _office365MailContactSerivceClient.DeleteMailContactRejectedSenders(remove);
            return RedirectToAction("MailContactRejectedSenders", new { mailContactId = rejectedSender.MailContactId });
        }

        public ActionResult MailContactAcceptedSenders(int mailContactId)
        {
            ViewBag.MailContactId = mailContactId;
            return View(_office365MailContactSerivceClient.GetMailContactAcceptedSenders(mailContactId));
        }

        [HttpPost]
        public ActionResult MailContactAcceptedSenders(Office365MailContactAcceptedSenderModel acceptedSender)
        {
            var add = Senders(acceptedSender.MailContactId, acceptedSender.AddSenders);
            var remove = Senders(acceptedSender.MailContactId, acceptedSender.RemoveSenders);
            if (add.ExchangeRecipients.Count > 0) _office365MailContactSerivceClient.AddMailContactAcceptedSenders(add);
            if (remove.ExchangeRecipients.Count > 0) _office365MailContactSerivceClient.DeleteMailContactAcceptedSenders(remove);
            return RedirectToAction("MailContactAcceptedSenders", new { mailContactId = acceptedSender.MailContactId });
        }

        #endregion



        #region EnDisable MailContact

        /// <summary>
        /// The single isDisabled flag selects the direction, so one action handles both enabling
        /// and disabling.
        /// </summary>
        public ActionResult EnDisableMailContact(int mailContactId, bool isDisabled)
        {
            var mailContact = _office365MailContactSerivceClient.GetMailContactDetail(mailContactId);
            mailContact.IsActive = !isDisabled;
            _office365MailContactSerivceClient.EnableDisableMailContact(mailContact);
            return RedirectToAction("MailContactDashboard", new { mailContactId = mailContactId });
        }

        #endregion

        #endregion

        #region View Recipients

        /// <summary>
        /// The formId defaults to an empty string, so callers that open the picker without a form
        /// still bind.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetRecipients(int id, string formId = "")
        {
            return View(new UserMailboxRecipientsModel { OrganizationId = id, formId = formId });
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult ListRecipients(UserMailboxRecipientsModel recipientsModel)
        {
            var contacts = _office365MailContactSerivceClient.GetAllMailContacts(new Office365MailContactSearchModel { OrganizationId = recipientsModel.OrganizationId }).MailContacts;
            foreach (var contact in contacts)
            {
                recipientsModel.Recipients.Add(new ExchangeRecipientsModel { DisplayName = contact.DisplayName, EmailAddress = contact.ExternalEmailAddress });
            }
            return PartialView("_SelectRecipientsPartial", recipientsModel);
        }

        #endregion

        #region Edit MailContact EmailAddresses

        public ActionResult EditMailContactEmailAddresses(int mailContactId)
        {
            return View(_office365MailContactSerivceClient.GetMailContactDetail(mailContactId));
        }

        public PartialViewResult ListMailContactEmailAddresses(int mailContactId)
        {
            ViewBag.MailContactId = mailContactId;
            return PartialView("_MailContactEmailAddressesListPartial", _office365MailContactSerivceClient.GetMailContactEmailAddresses(mailContactId));
        }

        /// <summary>
        /// The organizationMSOLId is optional and defaults to an empty string. The same signature
        /// is shared by the delete, set-primary and set-external actions below.
        /// </summary>
        public JsonResult AddMailContactEmailAddresses(int mailContactId, string emailaddress,string organizationMSOLId="")
        {
            var mailContactEmailAddress = new Office365MailContactEmailAddressModel { RecipientId = mailContactId, email = emailaddress };
            return Json(_office365MailContactSerivceClient.AddMailContactEmailAddresses(mailContactEmailAddress), JsonRequestBehavior.AllowGet);
        }

        public JsonResult DeleteMailContactEmailAddresses(int mailContactId, string emailaddress, string organizationMSOLId = "")
        {
            var mailContactEmailAddress = new Office365MailContactEmailAddressModel { RecipientId = mailContactId, email = emailaddress };
            return Json(_office365MailContactSerivceClient.DeleteMailContactEmailAddresses(mailContactEmailAddress), JsonRequestBehavior.AllowGet);
        }

        public JsonResult SetPrimaryMailContactEmailAddresses(int mailContactId, string emailaddress, string organizationMSOLId = "")
        {
            var mailContactEmailAddress = new Office365MailContactEmailAddressModel { RecipientId = mailContactId, email = emailaddress };
            return Json(_office365MailContactSerivceClient.SetMailContactPrimaryEmailAddresses(mailContactEmailAddress), JsonRequestBehavior.AllowGet);
        }

        public JsonResult SetAsExternalMailContactEmailAddresses(int mailContactId, string emailaddress,string organizationMSOLId="")
        {
            var mailContactEmailAddress = new Office365MailContactEmailAddressModel { RecipientId = mailContactId, email = emailaddress };
            return Json(_office365MailContactSerivceClient.SetAsExternalMailContactEmailAddresses(mailContactEmailAddress), JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
