using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.CacheHelpers;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Organization;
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
            return null;
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int organizationId,string organizationName="")
        {
            return null;
        }

        public PartialViewResult ListMailContacts(Office365MailContactSearchModel mailContactSearch)
        {
            return null;
        }

        #endregion

        #region CRUD Operations on MailContact

        #region Add new MailContact

        [LayoutInjecter(Layouts.Detail)]
        [ValidateRights("ExchangeMailContact-AddExchangeMailContact", PermissionActions.Alert)]
        [HttpGet]
        public ActionResult AddMailContact(int organizationId)
        {
            return null;
        }

        /// <summary>
        /// The HttpPost attribute separates this overload from the GET action of the same name, so
        /// the form posts here and plain navigation goes to the GET action.
        /// </summary>
        [HttpPost]
        public ActionResult AddMailContact(Office365MailContactModel mailContactModel)
        {
            return null;
        }

        #endregion

        #region Add BulkMailContact

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddBulkMailContact(int organizationId)
        {
            return null;
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult BrowseCSVFile(int organizationId)
        {
            return null;
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult CheckBulkMailContactFeasibility(string fileName, int organizationId)
        {
            return null;
        }

        [HttpPost]
        public ActionResult SaveBulkMailContact(Office365BulkMailContactListModel model)
        {
            return null;
        }

        /// <summary>
        /// The files parameter is bound by name from the uploaded form fields, so the file input
        /// must be named "files".
        /// </summary>
        public ActionResult CheckFeasibility(IEnumerable<HttpPostedFileBase> files, int organizationId)
        {
            return null;
        }

        private static bool IsValidCSVFile(object a)
        {
            return true;
        }

        #endregion

        #region Edit MailContact

        public ActionResult EditMailContactGeneralSettings(int mailContactId)
        {
            return null;
        }

        /// <summary>
        /// This is the POST counterpart of the GET action above. Both share the action name, so the
        /// edit form posts back to the same URL.
        /// </summary>
        [HttpPost]
        public ActionResult EditMailContactGeneralSettings(Office365EditMailContactGeneralPropertiesModel model)
        {
            return null;
        }

        public ActionResult EditMailContactAdvancedSettings(int mailContactId)
        {
            return null;
        }

        [HttpPost]
        public ActionResult EditMailContactAdvancedSettings(Office365EditMailContactAdvancedPropertiesModel model)
        {
            return null;
        }
        #endregion

        #region Delete MailContact

        public ActionResult DeleteMailContact(int mailContactId)
        {
            return null;
        }

        #endregion

        #region Edit MailContact Block/Reject Senders
        /// <summary>
        /// The rejected and accepted sender actions follow the same pattern: the GET overload takes
        /// the contact id and the POST overload takes the edited model.
        /// </summary>
        public ActionResult MailContactRejectedSenders(int mailContactId)
        {
            return null;
        }

        [HttpPost]
        public ActionResult MailContactRejectedSenders(Office365MailContactRejectedSenderModel rejectedSender)
        {
            return null;
        }

        public ActionResult MailContactAcceptedSenders(int mailContactId)
        {
            return null;
        }

        [HttpPost]
        public ActionResult MailContactAcceptedSenders(Office365MailContactAcceptedSenderModel acceptedSender)
        {
            return null;
        }

        #endregion



        #region EnDisable MailContact

        /// <summary>
        /// The single isDisabled flag selects the direction, so one action handles both enabling
        /// and disabling.
        /// </summary>
        public ActionResult EnDisableMailContact(int mailContactId, bool isDisabled)
        {
            return null;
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
            return null;
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult ListRecipients(UserMailboxRecipientsModel recipientsModel)
        {
            return null;
        }

        #endregion

        #region Edit MailContact EmailAddresses

        public ActionResult EditMailContactEmailAddresses(int mailContactId)
        {
            return null;
        }

        public PartialViewResult ListMailContactEmailAddresses(int mailContactId)
        {
            return null;
        }

        /// <summary>
        /// The organizationMSOLId is optional and defaults to an empty string. The same signature
        /// is shared by the delete, set-primary and set-external actions below.
        /// </summary>
        public JsonResult AddMailContactEmailAddresses(int mailContactId, string emailaddress,string organizationMSOLId="")
        {
            return null;
        }

        public JsonResult DeleteMailContactEmailAddresses(int mailContactId, string emailaddress, string organizationMSOLId = "")
        {
            return null;
        }

        public JsonResult SetPrimaryMailContactEmailAddresses(int mailContactId, string emailaddress, string organizationMSOLId = "")
        {
            return null;
        }

        public JsonResult SetAsExternalMailContactEmailAddresses(int mailContactId, string emailaddress,string organizationMSOLId="")
        {
            return null;
        }
        #endregion
    }
}
