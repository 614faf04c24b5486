/*
 * Serves the mailbox administration pages and their AJAX endpoints. Most actions either render a
 * view built from a new model, or pass a bound model to ExgMailboxServiceClient and return its
 * result as JSON. Longer work is not done here: mailbox creation, bulk create and update, PST
 * export and import, photo changes and mailbox type changes are each packed into a
 * QueuedOperationModel, serialized to JSON with their arguments in ParamValue fields (as XML or
 * JSON), and handed to QueuedOperationServiceClient. The PST export, download and cancel paths
 * share FeasibilityOfPstExport. It loads the mailbox and either fills an export status model or
 * hands back a ready ActionResult for the caller to return. The bulk paths parse CSV rows into
 * mailbox models, check them through the service client, and leave the outcome in MemoryCache
 * under type-name keys for later views to read.
 */
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.ExchangeServer;
using BRARENEX.Web.Models.Fantas;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Common.Enums;
using HttpPostAttribute = System.Web.Mvc.HttpPostAttribute;
using Tuple = System.Tuple;
using BRARENEX.Web.Models.QueuedOperation;
using Newtonsoft.Json;
using BRARENEX.Common.FileTransfer;
using System.IO;
using System.Net.Http.Headers;
using System.Net.Http;

namespace BRARENEX.Web.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public partial class ExgMailboxController : BaseController
    {
        /// <summary>
        /// Mailbox service client used by nearly every action for reads, updates and feasibility
        /// checks. Each controller instance gets its own client from the constructor.
        /// </summary>
        private BRARENEX.Web.Common.ServiceClients.ExgMailboxServiceClient _exhgMailboxClient;
        /// <summary>
        /// Client that raises queued operations and reports whether operations of a given type or
        /// key are already in progress.
        /// </summary>
        private readonly BRARENEX.Web.Common.ServiceClients.QueuedOperationServiceClient _queuedOperationServiceClient;
        /// <summary>
        /// Configuration client. The PST export path uses it for the export server schedule, and
        /// ChangeMailboxType uses it for the current organization's Exchange org id.
        /// </summary>
        private readonly BRARENEX.Web.Common.ServiceClients.ExgConfServiceClient _exgConfServiceClient;

        /// <summary>
        /// All three clients are created here with new rather than injected, so each controller
        /// instance, and therefore each request under the default MVC factory, works with fresh
        /// client objects.
        /// </summary>
        public ExgMailboxController() { _exhgMailboxClient = new ExgMailboxServiceClient(); _queuedOperationServiceClient = new QueuedOperationServiceClient(); _exgConfServiceClient = new ExgConfServiceClient(); }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult MailboxDashboard(int mailboxId, string provider = "exchange")
        {
            // The dashboard view is rendered with no model. mailboxId and provider are bound from
            // the request but not passed on here.
            return View();
        }

        [LayoutInjecter(Layouts.List)]
        [ValidateRights("ExgMailbox-GetAllExgMailboxs", PermissionActions.Alert)]
        public ActionResult Index(int organizationId)
        {
            // Guarded by the "ExgMailbox-GetAllExgMailboxs" right with the Alert action.
            // organizationId is bound but the view gets no model from this action.
            return View();
        }

        public PartialViewResult ListMailboxes(ExgMailboxSearchModel mailbox)
        {
            // Returns the list partial with no model. The bound search model is not forwarded.
            return PartialView("_ListMailboxes");
        }

        [LayoutInjecter(Layouts.Detail)]
        [ValidateRights("ExgMailbox-AddExgMailbox", PermissionActions.Alert)]
        public ActionResult AddMailbox(int organizationId)
        {
            // Builds the three-level model the add view binds to (ExgMailboxModel →
            // ExgMailboxModels → Mailboxes), presetting the organization and an enabled state so
            // the form starts on an active mailbox.
            var mailboxModel = new ExgMailboxModel();
            mailboxModel.ExgMailboxModels = new ExgMailboxListModel();
            mailboxModel.ExgMailboxModels.Mailboxes = new Models.Exchange.ExgMailboxModel();
            mailboxModel.ExgMailboxModels.Mailboxes.OrganizationId = organizationId;
            mailboxModel.ExgMailboxModels.Mailboxes.IsDisabled = false;

            // Status for Create operations is looked up so the view can tell whether a create is
            // already running. IsInProgress from it drives the server lookup below.
            mailboxModel.QueuedOperationStatus = _queuedOperationServiceClient.GetQueuedOperationStatus((int)Common.Enums.OperationTypes.Create);
            bool isAnyOpInProgress = mailboxModel.QueuedOperationStatus.IsInProgress;

            // The available Exchange servers are only fetched when no Create operation is in
            // progress.
            if (!isAnyOpInProgress)
            {
                BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel exServer = new BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel();
                exServer.ExchangeServers = _exhgMailboxClient.GetAvailableExchangeServers();
            }

            return View(mailboxModel);
        }

        [HttpPost]
        public ActionResult AddMailbox(ExgMailboxModel model)
        {

            // The service creates the mailbox record first. Only when it reports
            // AddMailboxStatus.Success is the Exchange-side work queued. For any other status the
            // result is returned to the client unchanged and nothing is queued.
            var result = _exhgMailboxClient.AddMailbox(model.ExgMailboxModels.Mailboxes);
            #region raise queued operation
            if (result.Status == Common.Enums.AddMailboxStatus.Success)
            {
                // A new server model whose ServerRoleID is read when the queued operation is
                // built. When that value is null, the ?? below supplies MailboxRole.
                Models.ExchangeServer.ExchangeServerModel exServer = new Models.ExchangeServer.ExchangeServerModel();
                var exchangeServers = _exhgMailboxClient.GetAvailableExchangeServers();
                ExchangeServerSearchModel exchangeServerSearchModel = new ExchangeServerSearchModel() { SearchCondition = new ExchangeServerSearchCondition() { OrganizationId = model.ExgMailboxModels.Mailboxes.OrganizationId } };
                // Picks the first available server in the mailbox's organization. When the
                // organization has none, exchangeList is null and both the search model and the
                // queued operation carry no MSOL id.
                var exchangeList = exchangeServers.Where(r => r.OrganizationId == exchangeServerSearchModel.SearchCondition.OrganizationId).FirstOrDefault();
                if (exchangeList != null)
                {
                    // The MSOL id is copied into the search model, which travels XML-serialized as
                    // ParamValue2 so the queued worker can reach the right tenant.
                    exchangeServerSearchModel.OrganizationMsolId = exchangeList.OrganizationMsolId;
                    if (!string.IsNullOrEmpty(exchangeServerSearchModel.SearchCondition.CommandName))
                        exchangeServerSearchModel.SearchCondition.IsOnlyCommonActions = true;
                }
                // Log context (organization, MSOL id and the session user's id) is XML-serialized
                // as ParamValue3 so the queued run can be attributed to the requesting user.
                PowerShellLogModel powerShellLogModel = new PowerShellLogModel();
                powerShellLogModel.OrganizationId = model.ExgMailboxModels.Mailboxes.OrganizationId;
                powerShellLogModel.OrganizationMsolId = exchangeList?.OrganizationMsolId;
                powerShellLogModel.UserId = CommonHelpers.GetSessionUser().UserID;
                // Queued payload for mailbox creation: ParamValue1 is the mailbox name,
                // ParamValue2 the server search model, ParamValue3 the log model and ParamValue4
                // the full mailbox model, all as XML. The operation is scheduled for the current
                // UTC time with ExecutionSequence First.
                var queuedOperation = JsonConvert.SerializeObject(new QueuedOperationModel
                {
                    OperationType = (int)Common.Enums.OperationTypes.Create,
                    OrganizationId = model.ExgMailboxModels.Mailboxes.OrganizationId ?? null,
                    OrganizationMSOLId = exchangeList?.OrganizationMsolId,
                    ExecutionSequence = (int)Common.Enums.OperationOrderTypes.First,
                    ServerRoleID = exServer.ServerRoleID ?? (int)Common.Enums.ExchangeServerRoles.MailboxRole,
                    ServerType = (int)Common.Enums.UmbrellaServerType.Exchange,
                    QueuedOperationKeyID = (int)Common.Enums.QueuedOperationKeys.CreateMailbox,
                    ParamValue1 = model.ExgMailboxModels.Mailboxes.Name,
                    ParamValue2 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(ExchangeServerSearchModel), exchangeServerSearchModel),
                    ParamValue3 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(PowerShellLogModel), powerShellLogModel),
                    ParamValue4 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(Models.Exchange.ExgMailboxModel), model.ExgMailboxModels.Mailboxes),
                    ScheduleDateTimeUtc = DateTime.UtcNow
                });
                // The value returned by RaiseQueuedOperation is not used. The browser receives the
                // AddMailbox result below whether or not queuing succeeded.
                _queuedOperationServiceClient.RaiseQueuedOperation(queuedOperation);
            }
            #endregion


            return Json(result);
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetSUserMailboxRecipients(int mailboxId, string formId = "", bool flag = false, int organizationId = 0)
        {
            // Opens the recipient picker for a mailbox. flag becomes isMultiSelect and formId
            // tells the view which form receives the choice. Empty filter and sort objects are
            // supplied so the view never sees nulls for them.
            return View("_GetUserMailboxRecipient", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(), SortCondition = new SortCondition(), formId = formId, MailBoxId = mailboxId, isMultiSelect = flag, OrganizationId = organizationId });
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult ListMbxUsers(UserMailboxRecipientsModel userMailboxRecipientsModel)
        {
            // The whole bound search model, with paging and sorting, goes to the service, and the
            // returned recipients are the list partial's model.
            var emailAddresses = _exhgMailboxClient.GetUserMailboxUMSearchRecipients(userMailboxRecipientsModel);
            return View("_ListMbxUsers", emailAddresses);
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetUserMailboxRecipient(int mailboxId)
        {
            // Same picker as GetSUserMailboxRecipients, but with the form id fixed to
            // "userRecipient" and default single-select.
            return View("_GetUserMailboxRecipient", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(), SortCondition = new SortCondition(), formId = "userRecipient", MailBoxId = mailboxId });
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetOrganizationsRecipients(string formId, bool isMultiSelect = true, bool isShortCust = false)
        {
            // Organization-wide picker. It sets no MailBoxId, so the view is not bound to one
            // mailbox. Multi-select defaults to true here.
            return View("_GetOrganizationsRecipients", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(), SortCondition = new SortCondition(), formId = formId, isMultiSelect = isMultiSelect, isShortCust = isShortCust });
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult ListMbxUser(UserMailboxRecipientsModel userMailboxRecipientsModel, bool isManager = false)
        {
            userMailboxRecipientsModel.PrimarySMTPAddress = Uri.UnescapeDataString(userMailboxRecipientsModel.PrimarySMTPAddress);
            // Paged variant of the recipient search. It shares the "_ListMbxUsers" partial with
            // ListMbxUsers and ListMbxUserManager.
            var emailAddresses = _exhgMailboxClient.GetUserMailboxUMSearchRecipientsPage(userMailboxRecipientsModel);
            // Tells the shared list partial whether it is being used to pick a manager.
            ViewBag.IsManager = isManager;
            return View("_ListMbxUsers", emailAddresses);
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetMailboxManager(int id, string formId)
        {
            // An id of 0 means there is no mailbox to choose a manager for, so the "ByPass" view
            // is shown instead of the picker. Inside this branch id is never 0, so the ternary
            // always yields id.
            if (id != 0)
                return View("_GetUserMailboxRecipient", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(), SortCondition = new SortCondition(), formId = formId, MailBoxId = (id == 0 ? null : (int?)id) });
            return View("ByPass");
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult ListMbxUserManager(UserMailboxRecipientsModel userMailboxRecipientsModel, bool isManager = false)
        {
            // Manager search uses its own service call but renders through the same list partial.
            // isManager is passed to the view so it can switch behaviour.
            var emailAddresses = _exhgMailboxClient.GetUserMailboxUMSearchManagerRecipientsPage(userMailboxRecipientsModel);
            ViewBag.IsManager = isManager;
            return View("_ListMbxUsers", emailAddresses);
        }

        public JsonResult GetExgMailboxTypes()
        {
            // default(ExchangeMailboxType) is only a receiver for the EnumToList extension. The
            // list it yields is returned as JSON.
            var result = default(ExchangeMailboxType).EnumToList<ExchangeMailboxType>();
            // JsonRequestBehavior.AllowGet is needed because MVC's Json result refuses GET
            // requests without it, and this lookup is fetched by GET.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [LayoutInjecter(Layouts.Dialog)]
        public ActionResult ASyncSettings(int mailboxid, string displayname, int serverroleid, string orgname)
        {
            // The dialog model is filled straight from the query string, so the view shows exactly
            // what the caller passed, with no service lookup.
            BRARENEX.Web.Models.Exchange.ExgMailboxASyncModel mbxModel = new Models.Exchange.ExgMailboxASyncModel();
            mbxModel.MbxId = mailboxid;
            mbxModel.DisplayName = displayname;
            mbxModel.OrganizationName = orgname;
            mbxModel.ServerRoleId = serverroleid;
            return View(mbxModel);
        }

        public JsonResult SetASyncSettings(Models.Exchange.ExgMailboxASyncModel mbxModel)
        {
            // Posted ActiveSync settings go to the service unchanged, and its OperationResult is
            // returned as JSON.
            var operationResult = _exhgMailboxClient.UpdateMailboxASyncSettings(mbxModel);
            return Json(operationResult);
        }

        public JsonResult GetMailboxStatistics(int mailboxId)
        {
            // Statistics come from the service and are returned as JSON that may be fetched by
            // GET.
            var operationResult = _exhgMailboxClient.GetMailboxStatistics(mailboxId);
            return Json(operationResult, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllActiveSyncPolicies(int serverRoleId, int organizationId = 0, int userId = 0, bool syncASyncPolicies = false)
        {
            // syncASyncPolicies chooses between refreshing the policies for the server role and
            // organization, and reading the stored ones, which are also filtered by userId. Both
            // answers go back as JSON under the same shape.
            if (syncASyncPolicies)
            {
                var operationResult = _exhgMailboxClient.SyncActiveSyncPoliciesByServerRoleID(serverRoleId, organizationId);
                return Json(operationResult, JsonRequestBehavior.AllowGet);
            }
            else
            {
                var operationResult = _exhgMailboxClient.GetActiveSyncPoliciesByServerRoleId(serverRoleId, organizationId, userId);
                return Json(operationResult, JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult DeleteMailbox(int mailboxId)
        {
            // Delegates deletion to the service and returns its result. AllowGet means the answer
            // is also delivered to GET callers.
            var operationResult = _exhgMailboxClient.DeleteMailbox(mailboxId);
            return Json(operationResult, JsonRequestBehavior.AllowGet);
        }

        public ActionResult EnDisableMailbox(int mailboxId, bool isDisabled)
        {
            // isDisabled carries the target state: true disables, false enables. The service
            // result is returned as JSON.
            var operationResult = _exhgMailboxClient.EnDisableMailbox(mailboxId, isDisabled);
            return Json(operationResult, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult MailboxStats(int mailboxId)
        {
            // The statistics partial receives only the mailbox id as its model and loads the
            // figures itself.
            return View("_UserMailboxStats", mailboxId);

        }

        #region ArchiveMailbox

        [LayoutInjecter(Layouts.List)]
        public ActionResult ArchvieMbxSettings(int mailboxId)
        {
            // The archive list is requested with a new, empty search model, and the service result
            // becomes the view model.
            ExgMailboxSearchModel mailbox = new ExgMailboxSearchModel();
            var operationResult = _exhgMailboxClient.ListArchveMailbox(mailbox);
            return View(operationResult);
        }
        public PartialViewResult ArchvieMbxSettingsWidget(int mailboxId)
        {
            // Widget partial rendered without a model.
            return PartialView("_ArchvieMbxSettingsWidget");
        }

        public PartialViewResult ListArchvieMbxSettings(ArchiveMailboxSearchModel mailbox)
        {
            // List partial rendered without a model. The bound search model is not forwarded.
            return PartialView("_ListArchveMailboxs");
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddArchiveMailbox(int mailboxId, bool isUpdate = false)
        {
            // Builds the archive editor model around the mailbox id. The rest is filled from the
            // existence check and, for an existing archive, from its stored policy.
            ExgMailboxModel MbxModel = new ExgMailboxModel();

            MbxModel.ExgArchiveMailboxModel = new ArchiveMailboxModel();
            MbxModel.ExgArchiveMailboxModel.MailboxId = mailboxId;

            ViewBag.isUpdate = isUpdate;
            // The existence flag decides both the Add/Edit mode below and whether the stored
            // policy is loaded.
            var checkArchiveExist = _exhgMailboxClient.IsArchiveMailboxExist(mailboxId);
            MbxModel.ExgArchiveMailboxModel.IsArchiveMailbox = checkArchiveExist.IsArchiveMailbox;

            // MailBoxShow is null when updating and the marker string "MailBoxShow" otherwise, so
            // the view can decide whether to show the mailbox selector.
            if (isUpdate == true)
            {
                ViewBag.MailBoxShow = null;
            }
            else
            {
                ViewBag.MailBoxShow = "MailBoxShow";
            }
            if (checkArchiveExist.IsArchiveMailbox == true)
            {
                ViewBag.EditArchive = "Edit";
                // Data is dereferenced directly. This relies on the service returning an archive
                // whenever IsArchiveMailbox was true. Only OnlineArchivePolicy is copied from it
                // into the editor model.
                var retreiveArchiveMailbox = _exhgMailboxClient.GetExgArchiveMailboxById(mailboxId).Data;
                MbxModel.ExgArchiveMailboxModel.OnlineArchivePolicy = retreiveArchiveMailbox.OnlineArchivePolicy;
            }
            else
            {
                ViewBag.EditArchive = "Add";
            }
            return View(MbxModel);
        }


        [HttpPost]
        public ActionResult AddArchiveMailbox(ArchiveMailboxModel model)
        {
            ViewBag.EditArchive = "Add";

            // The posted archive model goes to the service as is, and its result is returned as
            // JSON.
            var result = _exhgMailboxClient.AddArchiveMailbox(model);
            return Json(result);
        }

        public ActionResult EnDisableArchiveMailbox(int mailboxId, bool isDisabled)
        {
            // Same toggle pattern as EnDisableMailbox, applied to the archive mailbox.
            var operationResult = _exhgMailboxClient.EnDisableArchiveMailbox(mailboxId, isDisabled);
            return Json(operationResult, JsonRequestBehavior.AllowGet);
        }
        #endregion

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditMailbox(int mailboxId)
        {
            // One service call supplies the mailbox. Everything else this action sets depends on
            // it succeeding with data.
            var data = _exhgMailboxClient.GetExgMailboxById(mailboxId);
            BRARENEX.Web.Models.Exchange.ExgMailboxModel model = new Models.Exchange.ExgMailboxModel();
            BRARENEX.Web.Models.Exchange.ExgMailboxFromToOrgModel fromToModel = new Models.Exchange.ExgMailboxFromToOrgModel();
            // When the lookup fails or returns no data, the view still renders, with an empty
            // fromToModel and no Status or IsTaskInProgress in ViewBag.
            if (data.IsSuccess && data.Data != null)
            {
                model.ExgMailboxModels = new ExgMailboxListModel();
                model.ExgMailboxModels.Mailboxes = new ExgMailboxModel();
                model.ExgMailboxModels.Mailboxes = data.Data;
                // An empty string is normalised to null, so the status check below can treat "no
                // error" as a single case.
                model.ExgMailboxModels.Mailboxes.ErrorDescription = String.IsNullOrEmpty(data.Data.ErrorDescription) ? null : data.Data.ErrorDescription;
                // Only migrated user mailboxes have source and target organization records, so the
                // extra lookup runs just for that mailbox type.
                if (data.Data.MbxType == (int)BRARENEX.Web.Common.Enums.ExchangeMailboxType.MigratedUserMailbox)
                {
                    var result = _exhgMailboxClient.GetMigrationFromToRecords(model.ExgMailboxModels.Mailboxes.ID).Data;
                    fromToModel.ExchangeOrgDetails = result;
                }
                // The order gives precedence: a pending error description shows "Information" even
                // when the mailbox is also disabled, then "Disabled", and otherwise "Active".
                if (model.ExgMailboxModels.Mailboxes.ErrorDescription != null)
                    ViewBag.Status = "Information";
                else if (model.ExgMailboxModels.Mailboxes.IsDisabled == true)
                    ViewBag.Status = "Disabled";
                else
                    ViewBag.Status = "Active";
                // The service-provider result is exposed to the view as IsTaskInProgress.
                var getServiceProvider = _exhgMailboxClient.GetServiceProvider();
                ViewBag.IsTaskInProgress = getServiceProvider;
            }
            // The view model is fromToModel. Its ExchangeOrgDetails is set only for migrated
            // mailboxes. The mailbox itself reaches the view through no other path in this action.
            return View(fromToModel);
        }

        #region Litigation Hold

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditLitigationHold(int mailboxId)
        {
            // Litigation hold properties are fetched first. The view model starts with an empty
            // LitigationHoldProperties object so the view has something to bind to even when
            // nothing comes back.
            var retrieveledOperationResult = _exhgMailboxClient.GetLitigationHoldProperties(mailboxId);
            ExgMailboxLitigationHoldModel retrieveledProperties = new ExgMailboxLitigationHoldModel();
            retrieveledProperties.LitigationHoldProperties = new LitigationHoldModel();
            if (retrieveledOperationResult.IsSuccess && retrieveledOperationResult.Data != null)
            {
                // Retrieved data is attached only on success with non-null data. Otherwise the
                // view renders the empty defaults.
                retrieveledProperties.ExgMailboxLitigationHold = retrieveledOperationResult.Data;
            }
            return View(retrieveledProperties);
        }

        [HttpPost]
        public ActionResult EditLitigationHold(ExgMailboxLitigationHoldModel litigationHoldModel)
        {
            ViewBag.EditStatus = "edit";
            ExgMailboxLitigationHoldModel postedProperties = new ExgMailboxLitigationHoldModel();
            postedProperties = litigationHoldModel;
            // The posted model object itself is what reaches the service, since postedProperties
            // is assigned the same reference. The save result is returned as JSON.
            var saveLitigationHoldProperties = _exhgMailboxClient.SaveLitigationHoldProperties(postedProperties);          
            return Json(saveLitigationHoldProperties);
        }

        #endregion

        #region User Mailbox General Properties

        public ActionResult EditUserMailboxGeneralProperties(int mailboxId)
        {
            // General-properties partial rendered without a model.
            return PartialView("_GeneralProperties");
        }

        [HttpPost]
        public ActionResult SaveUserMailboxGeneralProperties(UpdateUserMailboxGeneralPropertiesModel updateExchangeGeneralProperties)
        {
            ViewBag.EditStatus = "edit";
            // The posted general properties go straight to the service, and its result is returned
            // as JSON.
            var saveGeneralProperties = _exhgMailboxClient.UpdateUserMailboxGeneralProperties(updateExchangeGeneralProperties);
            return Json(saveGeneralProperties);
        }


        [HttpGet]
        public ActionResult ChangeUserMailboxPassword(int userMailboxId)
        {
            // Password partial rendered without a model.
            return PartialView("_ChangeUserMailboxPassword");
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ChangeMailboxPasswordPartialView(int mailboxId, string mailServerType, bool resetPasswordOnNextLogon = false)
        {
            // The detail-layout variant passes the mailbox id, server type and reset flag through
            // ViewBag, so the same partial can post back with them.
            ViewBag.MailboxId = mailboxId;
            ViewBag.MailServerType = mailServerType;
            ViewBag.ResetPasswordOnNextLogon = resetPasswordOnNextLogon;
            return View("_ChangeUserMailboxPassword");
        }

        [HttpPost]
        public JsonResult ChangeUserMailboxPassword(int mailboxId, string newPassword, string organizationMSOLId, bool resetPasswordOnNextLogon = false, string provider = "exchange")
        {
            // The password, MSOL id, reset flag and provider ("exchange" by default) are passed
            // straight through to the service.
            var changedUserMailboxPasswordResult = _exhgMailboxClient.ChangeUserMailboxPassword(mailboxId, newPassword, organizationMSOLId, resetPasswordOnNextLogon, provider);
            // Status is always "success" in this envelope. The real outcome is in data, so callers
            // must inspect data rather than Status.
            return Json(new { data = changedUserMailboxPasswordResult, Status = "success" });
        }
        #endregion

        #region User Mailbox Advanced Properties

        public ActionResult EditUserMailboxAdvancedProperties(int userMailboxId)
        {
            // Advanced-properties partial rendered without a model.
            return PartialView("_AdvancedProperties");
        }

        [HttpPost]
        public ActionResult SaveUserMailboxAdvancedProperties(UserMailboxAdvancedPropertiesModel updateExchangeAdvancedProperties)
        {
            ViewBag.EditStatus = "edit";
            // The posted advanced properties go to the service unchanged, and its result is
            // returned as JSON.
            var saveAdvancedProperties = _exhgMailboxClient.UpdateUserMailboxAdvancedProperties(updateExchangeAdvancedProperties);           
            return Json(saveAdvancedProperties);
        }

        #endregion

        #region User Mailbox Retention Settings

        public ActionResult EditUserMailboxRetentionSettings(int userMailboxId)
        {
            // Fallback model with empty filter and sort objects. On success the service's model
            // replaces it wholesale, so these defaults only reach the view when retrieval fails.
            BRARENEX.Web.Models.Exchange.ExchangeRetentionPolicySettingModel retrievedRetentionPolicyModel = new Models.Exchange.ExchangeRetentionPolicySettingModel();
            retrievedRetentionPolicyModel.ExchangeMailboxes = new UserMailboxRecipientsModel();
            retrievedRetentionPolicyModel.ExchangeMailboxes.RetrieveFilter = new RetrieveFilter();
            retrievedRetentionPolicyModel.ExchangeMailboxes.SortCondition = new SortCondition();
            var retrieveledRetentionPolicyModel = _exhgMailboxClient.GetUserMailboxRetentionSettings(userMailboxId);
            if (retrieveledRetentionPolicyModel.IsSuccess)
            {
                retrievedRetentionPolicyModel = retrieveledRetentionPolicyModel.Data;
            }
            return PartialView("_RetentionSettings", retrievedRetentionPolicyModel);
        }

        [HttpPost]
        public ActionResult SaveUserMailboxRetentionSettings(ExchangeRetentionPolicySettingModel retentionPolicyModel)
        {
            ViewBag.EditStatus = "edit";
            // The posted retention settings go to the service unchanged, and its result is
            // returned as JSON.
            var saveRetentionPolicy = _exhgMailboxClient.UpdateUserMailboxRetentionSettings(retentionPolicyModel);
            return Json(saveRetentionPolicy);
        }

        #endregion

        #region Mailbox Email Address
        [HttpGet]
        public ActionResult EditUserMailboxEmailAddresses(int mailboxId)
        {
            // Shell view for address management. The address list itself is loaded separately
            // through ListUserMailboxEmailAddresses.
            return View("_EmailAddresses", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(), SortCondition = new SortCondition(), MailBoxId = mailboxId });
        }

        public PartialViewResult ListUserMailboxEmailAddresses(int mailboxId)
        {
            // Only the ExgMailboxEmailAddress collection of the service result is used, as the
            // list partial's model.
            var retrievedRetentionPolicyModel = _exhgMailboxClient.GetUserMailboxes(mailboxId);
            return PartialView("_ListEmailAddresses", retrievedRetentionPolicyModel.ExgMailboxEmailAddress);
        }

        public JsonResult AddUserMailboxEmailAddresses(int userMailboxId, string emailaddress, string organizationMSOLId = "")
        {
            ViewBag.EditStatus = "edit";
            // Adds the address in the given MSOL tenant. An empty organizationMSOLId is passed on
            // as is.
            var operationResult = _exhgMailboxClient.AddUserMailboxEmailAddress(userMailboxId, emailaddress, organizationMSOLId);
            return Json(operationResult, JsonRequestBehavior.AllowGet);
        }

        public JsonResult DeleteUserMailboxEmailAddresses(int userMailboxId, string emailaddress, string organizationMSOLId = "")
        {
            ViewBag.EditStatus = "edit";
            // Removes the address in the given tenant, in the same shape as the add call.
            var operationResult = _exhgMailboxClient.DeleteUserMailboxEmailAddress(userMailboxId, emailaddress, organizationMSOLId);
            return Json(operationResult, JsonRequestBehavior.AllowGet);
        }

        public JsonResult SetPrimaryEmailAddresses(int userMailboxId, string emailaddress, string organizationMSOLId = "")
        {
            ViewBag.EditStatus = "edit";
            // Makes the given address the primary SMTP address. The service result is returned as
            // JSON.
            var operationResult = _exhgMailboxClient.SetPrimarySMTPAddress(userMailboxId, emailaddress, organizationMSOLId);
            return Json(operationResult, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Distribution Groups
        [HttpGet]
        public ActionResult UserMailboxSendOnBehalf(int mailboxId)
        {
            // The Data of the send-on-behalf lookup is the partial's model. When the lookup fails,
            // the partial receives whatever Data holds.
            var retrievedRetentionPolicyModel = _exhgMailboxClient.GetUserMailboxSendOnBehalfOf(mailboxId);
            return PartialView("_SendOnBehalfOf"
                , retrievedRetentionPolicyModel.Data);
        }

        [HttpPost]
        public ActionResult SaveUserMailboxSendOnBehalf(UserMailboxRecipientsModel userMailboxRecipients)
        {
            ViewBag.EditStatus = "edit";
            // Entries containing "/o=" are taken to be legacy Exchange DNs rather than SMTP
            // addresses. They are collected into a separate list first, because the loop below
            // removes from and adds to PrimarySMTPAddressList and enumerating it directly would
            // throw.
            var checkLegancy = userMailboxRecipients.PrimarySMTPAddressList.Where(s => s.Contains("/o=")).ToList();
            if (checkLegancy.Count() > 0)
            {
                foreach (var item in checkLegancy)
                {
                    // Remove drops only the first equal entry. If the same DN appears twice, it
                    // also appears twice in checkLegancy, so each pass removes one copy.
                    var removeLegancy = userMailboxRecipients.PrimarySMTPAddressList.Where(s => s == item).Select(r=>r).FirstOrDefault();
                    userMailboxRecipients.PrimarySMTPAddressList.Remove(removeLegancy);
                    var retrievedRetentionPolicyModel = _exhgMailboxClient.GetUserMailboxRecipientByLegacyExchangeDN(userMailboxRecipients.OrganizationMsolId, item);
                    if (retrievedRetentionPolicyModel != null)
                        userMailboxRecipients.PrimarySMTPAddressList.Add(retrievedRetentionPolicyModel.PrimarySMTPAddress);

                }
            }
            // The save only ever sees SMTP addresses and legacy DNs that could be resolved.
            var saveUserMailboxSendOnBeHalf = _exhgMailboxClient.SaveUserMailboxSendOnBeHalfOf(userMailboxRecipients);
            return Json(saveUserMailboxSendOnBeHalf, JsonRequestBehavior.AllowGet);
        }

        #region Membership
        public ActionResult EditUserMailboxMemberShip(int userMailboxId)
        {
            // Group memberships are looked up with a recipients model carrying only the mailbox
            // id.
            var result = _exhgMailboxClient.GetUserMailboxMemberOf(new UserMailboxRecipientsModel() { MailBoxId = userMailboxId });
            return PartialView("_UserMemberOf", result);
        }
        
        public ActionResult ListAllDistributionLists(ExchangeMemberShipSearchModel searchModel)
        {
            // The posted search model is echoed back as the partial's model.
            return PartialView("_ListUserMemberOf", searchModel);
        }

        [HttpPost]
        public ActionResult EditUserMailboxMemberShip(ExchangeMemberShipModel userMailboxMembership)
        {
            ViewBag.EditStatus = "edit";
            // The posted membership changes go to the service, and its result is returned as JSON.
            var result = _exhgMailboxClient.UpdateMailboxMemberOf(userMailboxMembership);
            return Json(result);
        }

        #endregion

        #endregion

        #region User Mailbox Settings

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditUserMailboxSettings(int mailboxId)
        {
            // Starts from an empty settings model and replaces it only on success, so a failed
            // lookup renders blank settings.
            UserMailboxSettingsModel retrievedUserMailboxSettings = new UserMailboxSettingsModel();
            var result = _exhgMailboxClient.GetUserMailboxSettings(mailboxId);
            if(result.IsSuccess)
                retrievedUserMailboxSettings = result.Data;
            return View(retrievedUserMailboxSettings);
        }

        [HttpGet]
        public ActionResult UserMailboxAcceptedSenders(int mailboxId)
        {
            // Each settings tab partial gets a recipients model with empty filter and sort objects
            // and the mailbox id. The partials page their own data.
            return PartialView("_AcceptedSenders", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(), SortCondition = new SortCondition(), MailBoxId = mailboxId });
        }

        [HttpPost]
        public ActionResult SaveUserMailboxAcceptedSenders(UserMailboxRecipientsModel userMailboxAcceptedSender)
        {
            ViewBag.EditStatus = "edit";
            // Accepted senders are saved from the posted recipients model, and the service result
            // is returned as JSON.
            var result = _exhgMailboxClient.UpdateUserMailboxAcceptedSenders(userMailboxAcceptedSender);
            return Json(result);
        }

        public ActionResult UserMailboxRejectedSenders(int mailboxId)
        {
            // Same shell as the accepted-senders tab, rendered with the rejected-senders partial.
            return PartialView("_RejectedSenders", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(), SortCondition = new SortCondition(), MailBoxId = mailboxId });
        }

        [HttpPost]
        public ActionResult SaveUserMailboxRejectedSenders(UserMailboxRecipientsModel userMailboxAcceptedSender)
        {
            ViewBag.EditStatus = "edit";
            // Rejected senders are saved through their own service call, and its result is
            // returned as JSON.
            var result = _exhgMailboxClient.UpdateUserMailboxRejectedSenders(userMailboxAcceptedSender);
            return Json(result);
        }

        [HttpGet]
        public ActionResult UserMailboxSendAsPermission(int mailboxId)
        {
            // Send-As permission tab shell, with empty filter and sort objects.
            return PartialView("_SendAsSenders", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(), SortCondition = new SortCondition(), MailBoxId = mailboxId });
        }

        [HttpPost]
        public ActionResult SaveUserMailboxSendAsPermission(UserMailboxRecipientsModel userMailboxRecipients)
        {
            ViewBag.EditStatus = "edit";
            // The posted recipients receive Send-As rights through the service, and the result is
            // returned as JSON.
            var result = _exhgMailboxClient.UpdateUserMailboxSendAsPermission(userMailboxRecipients);
            return Json(result);
        }

        [HttpGet]
        public ActionResult UserMailboxFullAccessPermissions(int mailboxId)
        {
            // Full-access permission tab shell, with empty filter and sort objects.
            return PartialView("_FullAccessPermission", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(), SortCondition = new SortCondition(), MailBoxId = mailboxId });
        }

        [HttpPost]
        public ActionResult SaveUserMailboxFullAccessPermissions(UserMailboxRecipientsModel userMailboxRecipients)
        {
            ViewBag.EditStatus = "edit";
            // The posted recipients receive full-access rights through the service, and the result
            // is returned as JSON.
            var result = _exhgMailboxClient.UpdateUserMailboxFullAccessPermission(userMailboxRecipients);
            return Json(result);
        }

        [HttpGet]
        public ActionResult UserMailboxEmailForwarding(int mailboxId)
        {
            // Forwarding tab shell, with empty filter and sort objects.
            return PartialView("_EmailForwarding", new UserMailboxRecipientsModel() { RetrieveFilter = new RetrieveFilter(),SortCondition= new SortCondition(), MailBoxId = mailboxId });
        }

        [HttpPost]
        public ActionResult SaveUserMailboxEmailForwarding(UserMailboxRecipientsModel usermailboxEmailForwardModel)
        {
            ViewBag.EditStatus = "edit";
            // The forwarding target in the posted model is saved through the service, and the
            // result is returned as JSON.
            var result = _exhgMailboxClient.UpdateUserMailboxEmailForwarding(usermailboxEmailForwardModel);
            return Json(result);
        }


        [HttpGet]
        public ActionResult GetMailboxAutoReplySettings(int mailboxId)
        {
            // The out-of-office lookup result itself, not its Data, is the partial's model.
            return PartialView("_AutomaticReply"
                , _exhgMailboxClient.GetExgMailboxOutOfOffice(mailboxId));
        }

        [HttpPost]
        public ActionResult SetMailboxAutoReplySettings(ExchangeMailboxOutOfOfficeModel outOfOfficeModel)
        {
            // The posted auto-reply settings go to the service, and its result is returned as
            // JSON.
            var operationResult = _exhgMailboxClient.SetExgMailboxOutOfOffice(outOfOfficeModel);
            return Json(operationResult);
        }
        #endregion

        #region Azure
        public JsonResult ListOrganizations(bool office365Only = false)
        {
            // Each returned string is expected as "domain~id", for example "example.com~42" gives
            // domain_name "example.com" and id "42". An entry without '~' makes Split(...)[1]
            // throw IndexOutOfRangeException.
            var organizations =_exhgMailboxClient.GetOrganizationMsolIdByDomains();
            // The paging fields are fixed at zero because the whole distinct list is returned in
            // one response. office365Only does not affect the result.
            var data = new 
                   {
                       current_page = 0,
                       total_pages = 0,
                       page_size = 0,
                       total = 0,
                       still_syncing = false,
                       domain_list = organizations.Distinct().Select(t => new { domain_name = t.Split('~')[0], id = t.Split('~')[1] })
                   };
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);         
        }

        /// <summary>
        /// Builds a paged domain search from the search text and requested page. Sorting uses an
        /// empty SortCondition.
        /// </summary>
        public JsonResult GetOrganizationsList(string searchString, int currentPage = 1)
        {
            ExgMailDomainModel mailDomain = new ExgMailDomainModel();
            mailDomain.SearchString = searchString;
            mailDomain.RetriveFilter = new RetrieveFilter();
            mailDomain.RetriveFilter.CurrentPage = currentPage;
            mailDomain.SortCondition = new SortCondition();

            var mailDomainDataList = _exhgMailboxClient.ListMailDomains(mailDomain);

            // current_page is always reported as 1, while the total pages, page size and count
            // come from the service response.
            var data = new 
                   {
                        current_page = 1,
                        total_pages = mailDomainDataList.TotalPages,
                        page_size = mailDomainDataList.PageSize,
                        total = mailDomainDataList.TotalCount,
                        still_syncing = false,                       
                        domain_list= mailDomainDataList.ExgMailDomains.Select(t => new { domain_name = t.MailDomain, id = t.ID })
                   };
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetFilter()
        {
            // Filter columns are read under the FILTEREXCHANGEMAILBOXBYPRIMARY key. Each becomes a
            // display text plus a two-element array of column name and data type.
            var exchangeMailboxFilterModel = _exhgMailboxClient.GetExchangeMailboxFilter(BRARENEX.Common.Constants.KeyConstants.FILTEREXCHANGEMAILBOXBYPRIMARY);
            var data = new test()
            {
                field_options = exchangeMailboxFilterModel.Select(t => new { filterText = t.DisplayText, moreColumn = new String[] { t.ColumnName, t.DataType } })
            };
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetRecipientType(bool isActiveDirectory = false, bool isManager = false, bool isHidePF = false)
        {
            // The recipient types available on the server become the selectable branch. With
            // isHidePF set, entries whose TagType is "PublicFolder" are skipped.
            var exchangeAvailableRecipientTypesModel = _exhgMailboxClient.GetExchangeAvailableRecipientTypes();
            // These ViewBag values do not reach the JSON response. They only matter to code that
            // renders a view within the same request.
            ViewBag.IsActiveDirectory = isActiveDirectory;
            ViewBag.IsManager = isManager;
            List<RecipientData> _Recp = new List<RecipientData>();
            foreach (var item in exchangeAvailableRecipientTypesModel)
            {
                if(!isHidePF)
                {
                    _Recp.Add(new RecipientData() { tagName = item.TagName, tagType = item.TagType, tagImageUrl = null });
                }
                else
                {
                    if(item.TagType != "PublicFolder")
                         _Recp.Add(new RecipientData() { tagName = item.TagName, tagType = item.TagType, tagImageUrl = null });
                }
            }
            // balanceOf labels the filter. subO pairs the server-derived categories with a fixed
            // list of eight recipient categories, which always includes PublicFolders whatever
            // isHidePF says.
            var data = new
                  {
                      balanceOf = new String[] { "Recipient Type" }
                  ,
                      subO = new RecipientOptionData()
                   {
                       selectBranch = new Categories()
                       {
                           categories = _Recp
                       },
                       selectBranchOptions = new SubRecipientOptionData()
                       {
                           recipientType = new RecipientCategories()
                           {
                               categories = new List<RecipientData>()
                               {
                                   new RecipientData(){ tagName="UserMailboxes", tagType="UserMailbox" },
                                   new RecipientData(){ tagName="MailContacts", tagType="MailContact" },
                                   new RecipientData(){ tagName="DirectoryGroups", tagType="DirectoryGroup" },
                                   new RecipientData(){ tagName="RoomMailboxes", tagType="RoomMailbox" },
                                   new RecipientData(){ tagName="EquipmentMailboxes", tagType="EquipmentMailbox" },
                                   new RecipientData(){ tagName="DistributionGroups", tagType="DistributionGroup" },
                                   new RecipientData(){ tagName="DynamicDistributionGroups", tagType="DynamicDistributionGroup" },
                                   new RecipientData(){ tagName="PublicFolders", tagType="PublicFolder" },
                               }
                           }
                       }
                   }
                  };
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        public ActionResult GetExistingUserGeneralProperties(string userName, string subOu = "", bool checkExistence = true)
        {
            // A null ActionResult is executed by MVC as an empty response.
            return null;
        }

        #region Pst

        [HttpGet]
        public ActionResult CreateExchangePstExportRequest(int mailboxId)
        {
            // The model created here is replaced by the out parameter of the feasibility check
            // before it is used.
            ExgMbExportReqStatModel exportReqStat = new Models.Exchange.ExgMbExportReqStatModel();
            ActionResult returnMe;
            // When the check fails, returnMe already holds the response to send: a not-found
            // result, the rejection partial, or the threshold check's result.
            bool feasibile = FeasibilityOfPstExport(mailboxId, null, out exportReqStat, out returnMe);

            if (!feasibile)
                return returnMe;

            // On success the view needs an export request model pre-bound to the mailbox so the
            // form posts back the right MailboxId.
            exportReqStat.ExchangeMailboxes = new ExchangeMailboxExportRequestModel();
            exportReqStat.ExchangeMailboxes.MailboxId = exportReqStat.MailBoxId;
            return View("_PstExport", exportReqStat);
        }

        /// <summary>
        /// Runs the export checks in a fixed order and stops at the first failure. The order is:
        /// the mailbox must load; it must not be a target mailbox; it must have no pending error
        /// description; it must not be disabled; the product threshold must not be reached. The
        /// mbxModel parameter is overwritten before use, so callers pass null.
        /// </summary>
        private bool FeasibilityOfPstExport(int key, ExgMailboxModel mbxModel, out ExgMbExportReqStatModel exportReqStat, out ActionResult returnMe)
        {
            var exg = _exhgMailboxClient.GetExgMailboxById(key);
            returnMe = null;

            if (!exg.IsSuccess || exg.Data == null)
            {
                // exportReqStat is null only in this branch. Every later rejection returns a
                // populated model carrying its reason.
                exportReqStat = null; returnMe = AreYouLost();
                return false;
            }

            mbxModel = exg.Data;

            exportReqStat = new ExgMbExportReqStatModel();
            // IsAllowed starts true and each rejection below flips it and records a reason, so the
            // "_MailboxExport" partial can explain the refusal.
            exportReqStat.IsAllowed = true;            
            exportReqStat.MBName = mbxModel.Name;
            exportReqStat.MailBoxId = mbxModel.ID;
            exportReqStat.ServerRoleID = mbxModel.ServerRoleID;

            // The integer MbxType is cast to the enum for the comparison. Target mailboxes are
            // refused with the TargetMailbox reason.
            if ((BRARENEX.Web.Common.Enums.ExchangeMailboxType)mbxModel.MbxType == BRARENEX.Web.Common.Enums.ExchangeMailboxType.TargetMailbox)
            {
                exportReqStat.IsAllowed = false; exportReqStat.Reason = BRARENEX.Web.Common.Enums.ExportRejectReasons.TargetMailbox;
                returnMe = PartialView("_MailboxExport", exportReqStat);
                return false;
            }

            // A non-null ErrorDescription means the mailbox information is still being processed,
            // so export is refused with MailboxInfoInProgress.
            if (mbxModel.ErrorDescription != null)
            {
                exportReqStat.IsAllowed = false; exportReqStat.Reason = BRARENEX.Web.Common.Enums.ExportRejectReasons.MailboxInfoInProgress;
                returnMe = PartialView("_MailboxExport", exportReqStat);
                return false;
            }
            // Disabled mailboxes are refused with their own reason.
            if (mbxModel.IsDisabled)
            {
                exportReqStat.IsAllowed = false; exportReqStat.Reason = BRARENEX.Web.Common.Enums.ExportRejectReasons.MailboxDisabled;
                returnMe = PartialView("_MailboxExport", exportReqStat);
                return false;
            }

            exportReqStat.ServerID = mbxModel.ServerID;
            // IsAllowed is the negation of the threshold result, checked against the mailbox name
            // and server with respectCategory false and includePolicyAsReason true. returnMe is
            // replaced by whatever that call outputs, even when export is allowed.
            exportReqStat.IsAllowed = !BRARENEX.Web.Controllers.CommonController.ProductReachedThreshold(exportReqStat.MBName, exportReqStat.ServerID, out returnMe, respectCategory: false, includePolicyAsReason: true);
            if (!exportReqStat.IsAllowed)
            {
                // Only the reason is set here. The response for this case is the returnMe produced
                // by the threshold check.
                exportReqStat.Reason = BRARENEX.Web.Common.Enums.ExportRejectReasons.LockThreshold;
            }

            return exportReqStat.IsAllowed;
        }

        [System.Web.Mvc.HttpPost]
        public ActionResult CreateExchangePstExportRequest(ExchangeMailboxExportRequestModel requestModel)
        {

            BRARENEX.Web.Models.Exchange.ExgMbExportReqStatModel model;
            ActionResult actionResult;

            // The same feasibility gate as the GET action. A refusal returns the prepared result
            // directly.
            if (!FeasibilityOfPstExport(requestModel.MailboxId, null, out model, out actionResult))
            {
                return actionResult;
            }


            // Cap used when choosing a preferred server: a server qualifies only if MailboxCount +
            // 10 < 1000, that is, it holds at most 989 mailboxes.
            const int pstExportErrorLimitation = 1000;

            // The mailbox is loaded again here. fesible is false only when this second load
            // returns no data.
            var mbx = _exhgMailboxClient.GetExgMailboxById(requestModel.MailboxId).Data;
            bool fesible = mbx != null;

            if (fesible)
            {
                // The mailbox's own server supplies the organization that scopes the server
                // search.
                var server = _exhgMailboxClient.GetExgServer(mbx.ServerID).Data;

                BRARENEX.Web.Models.ExchangeServer.ExchangeServerSearchModel exchangeServerSearchModel = new Models.ExchangeServer.ExchangeServerSearchModel() { SearchCondition = new Models.ExchangeServer.ExchangeServerSearchCondition() { OrganizationId = server.OrganizationId} };
                var exchangeServers = _exhgMailboxClient.GetAvailableExchangeServers();

                List<BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel> exchangeServerFinalList = null;

                ExgConfigurationModel exgConfig = new ExgConfigurationModel();
                // The export schedule lists the servers configured for Export requests. The
                // request type number is passed as a string.
                exgConfig.ExchangeServers = _exgConfServiceClient.GetExchangeServerSchedule(((int)Common.Enums.RequestTypes.Export).ToString());

                // When a schedule exists, the available servers are narrowed to scheduled ones by
                // ServerID. A null or empty schedule leaves every available server in play.
                if (exgConfig.ExchangeServers != null && exgConfig.ExchangeServers.Count() > 0)
                {
                    exchangeServers = exchangeServers.Where(a => exgConfig.ExchangeServers.ToList().Where(b => b.Server.ServerID == a.ServerID).Any()).ToArray();
                }
                
                IEnumerable<BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel> exchangeList;
                // A cross-tenant export draws servers from both the mailbox's organization and the
                // selected target organization. Otherwise only the mailbox's organization counts.
                if (requestModel.SourceType == (int)Common.Enums.ExchangeOrgType.CrossTenant)
                {
                    exchangeList = exchangeServers.Where(r => r.OrganizationId == exchangeServerSearchModel.SearchCondition.OrganizationId || r.OrganizationId == requestModel.SelectedExchangeOrg).Select(a => a as BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel);
                }
                else
                {
                    exchangeList = exchangeServers.Where(r => r.OrganizationId == exchangeServerSearchModel.SearchCondition.OrganizationId).Select(a => a as BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel);
                }

                // The subfolder name travels on the search model itself, so it survives the
                // SearchCondition replacement below.
                exchangeServerSearchModel.IncrementalSearchString = requestModel.SubFolderName;
                BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel selectedServer;
                ExchangeServerSearchCondition searchCondition;
                // Both branches search with "Search-Mailbox" in "StringQuoted" format. They differ
                // in the organization used: the selected organization for cross-tenant, the
                // mailbox server's organization otherwise. The selected server is the first one in
                // that organization.
                if(requestModel.SourceType == (int)Common.Enums.ExchangeOrgType.CrossTenant)
                {
                    searchCondition = new Models.ExchangeServer.ExchangeServerSearchCondition() { OrganizationId = requestModel.SelectedExchangeOrg, CommandName = "Search-Mailbox", Format = "StringQuoted", IsOnlyCommonActions = false };
                    selectedServer = exchangeList.Where(t => t.OrganizationId == requestModel.SelectedExchangeOrg)
                                                         .FirstOrDefault();
                    exchangeServerSearchModel.SearchCondition = searchCondition;
                }
                else
                {
                    searchCondition = new Models.ExchangeServer.ExchangeServerSearchCondition() { OrganizationId = server.OrganizationId, CommandName = "Search-Mailbox", Format = "StringQuoted", IsOnlyCommonActions = false };
                    selectedServer = exchangeList.Where(t => t.OrganizationId == server.OrganizationId)
                                                         .FirstOrDefault();
                    exchangeServerSearchModel.SearchCondition = searchCondition;
                }


                // When no server matches, the search model carries no MSOL id.
                if (selectedServer != null)
                {
                    exchangeServerSearchModel.OrganizationMsolId = selectedServer.OrganizationMsolId;                    
                }

                #region exchange server management
                // The final candidates are scheduled entries matching on both ServerID and
                // OrganizationId, which is stricter than the ServerID-only filter above.
                exchangeServerFinalList = exchangeServers.Where(r => exgConfig.ExchangeServers != null && exgConfig.ExchangeServers.ToList().Where(b => b.Server.ServerID == r.ServerID && b.OrganizationId == r.OrganizationId).Any()
                                                                                                                            ).Select(r => r as BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel).ToList();

                // With no scheduled matches, every server of the relevant organizations becomes a
                // candidate, in its original order.
                if (exchangeServerFinalList.Count() == 0)
                {
                    exchangeServerFinalList = exchangeList.ToList();
                }
                else
                {


                    // The selected server is preferred when it is connected, has fewer than 6
                    // pending operations and is under the mailbox cap. selectedServer is
                    // dereferenced here, so this branch requires a server to have been found for
                    // the organization.
                    var availableServersInSelectedOrg = exchangeServerFinalList.Where(r =>
                                                                                      (r.ServerID == selectedServer.ServerID)
                                                                                      && r.IsConnected == true
                                                                                      && r.PendingOperationsCount < 6
                                                                                      && r.MailboxCount + 10 < pstExportErrorLimitation).FirstOrDefault();

                    // The qualifying server is moved to the front: [S2, S5, S7] with S5 qualifying
                    // becomes [S5, S2, S7].
                    if (availableServersInSelectedOrg != null)
                    {
                        exchangeServerFinalList = exchangeServerFinalList.Where(r => r.ServerID != availableServersInSelectedOrg.ServerID).ToList();
                        exchangeServerFinalList.Insert(0, availableServersInSelectedOrg);
                    }
                    else
                    {
                        // When the selected server does not qualify, the list is rebuilt from
                        // exchangeList, not the scheduled list, with the selected server placed
                        // first anyway.
                        exchangeServerFinalList = exchangeList.Where(r => r.ServerID != selectedServer.ServerID).ToList();
                        exchangeServerFinalList.Insert(0, selectedServer);
                    }
                }

                #endregion

                PowerShellLogModel powerShellLogModel = new PowerShellLogModel();
                powerShellLogModel.OrganizationId = requestModel.SelectedExchangeOrg;
                // FirstOrDefault is dereferenced, so exchangeList must hold a server of
                // SelectedExchangeOrg. Outside the cross-tenant case, that means
                // SelectedExchangeOrg must be the mailbox's own organization.
                powerShellLogModel.OrganizationMsolId = exchangeList.Where(t => t.OrganizationId == requestModel.SelectedExchangeOrg).FirstOrDefault().OrganizationMsolId;
                powerShellLogModel.UserId = CommonHelpers.GetSessionUser().UserID;

                // At most the first 10 candidates are sent, with the preferred server at index 0,
                // and the queued worker receives them in that order.
                var trimmedOrg = exchangeServerFinalList.Select(r => r as BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel).Take(10).ToList();

                // Export payload: ParamValue1 is the mailbox name, ParamValue2 the search model,
                // ParamValue3 the log model, ParamValue4 the posted request and ParamValue5 the
                // ordered server list. All are XML-serialized. The operation is keyed
                // ExportExchangeMailboxToPst.
                var queuedOperation = JsonConvert.SerializeObject(new QueuedOperationModel
                {
                    OperationType = (int)Common.Enums.OperationTypes.Export,
                    OrganizationMSOLId = powerShellLogModel.OrganizationMsolId,
                    OrganizationId = requestModel.SelectedExchangeOrg ,
                    ExecutionSequence = (int)Common.Enums.OperationOrderTypes.First,
                    ServerRoleID = (int)Common.Enums.ExchangeServerRoles.MailboxRole,
                    ServerType = (int)Common.Enums.UmbrellaServerType.Exchange,
                    QueuedOperationKeyID = (int)Common.Enums.QueuedOperationKeys.ExportExchangeMailboxToPst,
                    ParamValue1 = mbx.Name,
                    ParamValue2 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(ExchangeServerSearchModel), exchangeServerSearchModel),
                    ParamValue3 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(PowerShellLogModel), powerShellLogModel),
                    ParamValue4 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(ExchangeMailboxExportRequestModel), requestModel),
                    ParamValue5 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(List<BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel>), trimmedOrg),
                    
                    ScheduleDateTimeUtc = DateTime.UtcNow
                });
                // Unlike AddMailbox, the queuing result itself is returned to the browser.
                var result = _queuedOperationServiceClient.RaiseQueuedOperation(queuedOperation);

                var retVal = Json(result);


                return retVal;
            }
            else if (model.Reason == BRARENEX.Web.Common.Enums.ExportRejectReasons.MailboxInfoInProgress)
            {
                // Reached only when the second mailbox load returned nothing. The response then
                // depends on the reason the feasibility check left on model.
                return Json(actionResult);
            }
            else
            {
                // Any other failure answers with the configured "PstExportNotFeasible" message.
                return Json(ReturnOperationResult.Failure(System.Configuration.ConfigurationManager.AppSettings["PstExportNotFeasible"]));
            }

        }

        public ActionResult DownloadPstFile(int mailboxId)
        {

            // The latest export request for the mailbox decides the response. Completed with a
            // path leads to a download. Completed without a path, or Initiated, shows the waiting
            // partial. Failed shows a rejection, and Cancelled offers the export form again.
            var exportRequest = _exhgMailboxClient.GetPstExportMailboxRequest(mailboxId);

            BRARENEX.Web.Models.Exchange.ExgMbExportReqStatModel model;
            ActionResult actionResult;

            if (exportRequest.IsSuccess && exportRequest.Data != null)
            {
                if (exportRequest.Data.RequestStatus == (int)Common.Enums.ExgMbxExportImportStatuses.Completed)
                {
                    // A completed request without an export path is treated like one still
                    // running.
                    if (string.IsNullOrWhiteSpace(exportRequest.Data.ExportPath))
                    {
                        return PartialView("_PstDownloadWaiting");
                    }
                    else
                    {
                        try
                        {
                            // The file is first fetched as a probe, from the public transfer
                            // server for the mailbox role and the private one otherwise, so that a
                            // failed fetch lands in the catch. PstFile fetches the bytes again for
                            // the actual response.
                            var fileAsBytes = BRARENEX.Common.FileTransfer.FileTransfer.GetFileAsDownloadBinary(exportRequest.Data.ExportPath, exportRequest.Data.ServerRoleId == (int)Common.Enums.ExchangeServerRoles.MailboxRole
                                                                                                                                                    ?  Common.Configuration.Settings.FileTransferServerPublic
                                                                                                                                                    : Common.Configuration.Settings.FileTransferServerPrivate);
                            // The onboarding marker is recorded only after the probe fetch
                            // succeeded.
                            didYouKnow(Common.Caching.OnBoarding.ExchangeLearnedToPull);
                            return PstFile(exportRequest.Data.ExportPath, exportRequest.Data.ContentType, Path.GetFileName(exportRequest.Data.ExportPath), exportRequest.Data.ServerRoleId);
                        }
                        catch (Exception)
                        {

                            model = new ExgMbExportReqStatModel();
                            model.IsAllowed = false;
                            model.Reason = BRARENEX.Web.Common.Enums.ExportRejectReasons.PstFileAlreadyDeletedFromServer;
                            model.MailBoxId = mailboxId;
                            model.MBName = exportRequest.Data.MailboxName;
                            return PartialView("_PstExportRejected", model);
                        }
                    }
                }
                else if (exportRequest.Data.RequestStatus == (int)Common.Enums.ExgMbxExportImportStatuses.Initiated)
                {
                    return PartialView("_PstDownloadWaiting");
                }
                else if (exportRequest.Data.RequestStatus == (int)Common.Enums.ExgMbxExportImportStatuses.Failed)
                {
                    // A failed request is shown through the rejection partial with the
                    // MailboxInfoInProgress reason.
                    model = new ExgMbExportReqStatModel();
                    model.IsAllowed = false;
                    model.Reason = BRARENEX.Web.Common.Enums.ExportRejectReasons.MailboxInfoInProgress;
                    model.MailBoxId = mailboxId;
                    model.MBName = exportRequest.Data.MailboxName;
                    return PartialView("_PstExportRejected", model);
                }
                else if (exportRequest.Data.RequestStatus == (int)Common.Enums.ExgMbxExportImportStatuses.Cancelled)
                {
                    // A cancelled request lets the user start over, but only after the full export
                    // feasibility checks pass again.
                    if (!FeasibilityOfPstExport(mailboxId, null, out model, out actionResult))
                    {
                        return actionResult;
                    }
                    model.ExchangeMailboxes = new ExchangeMailboxExportRequestModel();
                    model.ExchangeMailboxes.MailboxId = mailboxId;
                    return PartialView("_PstExport", model);
                }
            }
            else
            {
                // With no request on record, or a failed lookup, the export form is offered when
                // feasible. Unlike the GET action, ExchangeMailboxes is not set on the model here.
                if (FeasibilityOfPstExport(mailboxId, null, out model, out actionResult))
                {
                    return PartialView("_PstExport", model);
                }
                else
                {
                    return actionResult;
                }
            }
            // Statuses other than the four handled above fall through to a null result, which MVC
            // sends as an empty response.
            return null;
        }

        protected FileContentResult PstFile(string filePath, string contentType, string fileDownloadName, int serverRoleId)
        {
            // Server selection mirrors the probe in DownloadPstFile: MailboxRole uses the public
            // transfer server, any other role the private one.
            var bytes = BRARENEX.Common.FileTransfer.FileTransfer.GetFileAsDownloadBinary(filePath, serverRoleId == (int)Common.Enums.ExchangeServerRoles.MailboxRole
                                                                                        ? Common.Configuration.Settings.FileTransferServerPublic
                                                                                        : Common.Configuration.Settings.FileTransferServerPrivate);

            // Setting FileDownloadName makes MVC send a Content-Disposition attachment header, so
            // the browser saves the bytes under that name.
            var fileContentResult = new FileContentResult(bytes, contentType)
            {
                FileDownloadName = fileDownloadName
            };

            return fileContentResult;
        }

        [HttpPost]
        public ActionResult CancelPstRequest(int mailboxId, string pstRequestType)
        {
            // pstRequestType is passed through as given. Success here requires a non-null result
            // with IsSuccess and Data exactly true.
            var lastStatus = _exhgMailboxClient.CancelPstExportMailboxRequestByMailboxId(mailboxId, pstRequestType);
            ExgMbExportReqStatModel model = null;
            ActionResult actionResult = null;

            if (lastStatus != null && lastStatus.IsSuccess && lastStatus.Data == true)
            {

                // The key ids are sent as a JSON array string. Any in-progress export or import
                // operation for the mailbox counts against the cancel.
                var qks = JsonConvert.SerializeObject(new[] {
                                                                (int)Common.Enums.QueuedOperationKeys.ExportExchangeMailboxToPst,
                                                                (int)Common.Enums.QueuedOperationKeys.ImportPstFileToExchangeMailbox
                                                            });
                // Operations are matched by the mailbox id in string form. A failed or empty
                // lookup lets the cancel proceed.
                var qopRes = _queuedOperationServiceClient.GetOperationsInProgress(qks, mailboxId.ToString());
                if (qopRes != null && qopRes.IsSuccess && qopRes.Data != null && qopRes.Data.Count > 0)
                {
                    return Json(ReturnOperationResult.Failure());
                }

                // After a successful cancel, the export checks run again, and their refusal
                // response wins over the success reply.
                if (!FeasibilityOfPstExport(mailboxId, null, out model, out actionResult))
                {
                    return actionResult;
                }

                return Json(ReturnOperationResult.Success());
            }

            return Json(ReturnOperationResult.Failure());
        }

        #region Import

        [HttpGet]
        public ActionResult CreateExchangePstImportRequest(int mailboxId)
        {
            // Import shell view rendered without a model.
            return View("_PstImport");
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult BrowsePstFile(int mailboxId)
        {
            // A null result is sent by MVC as an empty response.
            return null;
        }

        [HttpPost]
        public ActionResult CheckPstFeasibilty(string fileName,int mailboxId)
        {
            // Only the file name is checked. The bool from feasibilityOfPstImport maps directly to
            // a Success or Failure result.
            if (feasibilityOfPstImport(fileName))
            {
                return Json(ReturnOperationResult.Success());
            }
            else
            {
                return Json(ReturnOperationResult.Failure());
            }
        }

        [HttpPost]
        public ActionResult CreateExchangePstImportRequest(IEnumerable<HttpPostedFileBase> files, int mailboxId)
        {

            ExgMailboxModel exg;
            // A null return means the mailbox failed to load or an export or import is already in
            // progress. In either case nothing is queued.
            if (FeasibilityOfPstImport(mailboxId, out exg, "Import") == null)
            {
                return Json(ReturnOperationResult.Failure());
            }
            PowerShellLogModel log = new PowerShellLogModel();
            log.UserId = CommonHelpers.GetSessionUser().UserID;
            // Import payload: ParamValue1 is the mailbox name, ParamValue2 the XML log model and
            // ParamValue3 an XML import request. ServerRoleID is null and ExecutionSequence is
            // Second. The MSOL id comes from an existing Import queued operation, fetched again
            // here.
            var queuedOperation = JsonConvert.SerializeObject(new QueuedOperationModel
            {
                OperationType = (int)Common.Enums.OperationTypes.Import,
                OrganizationMSOLId = RetrieveQueuedOperation((int)Common.Enums.OperationTypes.Import).OrganizationMSOLId,
                ExecutionSequence = (int)Common.Enums.OperationOrderTypes.Second,
                ServerRoleID = null,
                ServerType = (int)Common.Enums.UmbrellaServerType.Exchange,
                QueuedOperationKeyID = (int)Common.Enums.QueuedOperationKeys.ImportPstFileToExchangeMailbox,
                ParamValue1 = exg.Name,
                ParamValue2 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(PowerShellLogModel), log),
                ParamValue3 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(ExchangeMailboxImportRequestModel), new ExchangeMailboxImportRequestModel
                {
                    ID = mailboxId,
                    ImportPath = files.First().FileName
                }),
                ScheduleDateTimeUtc = DateTime.UtcNow
            });
            // The result of queuing the import is returned to the browser as JSON.
            var result = _queuedOperationServiceClient.RaiseQueuedOperation(queuedOperation);
            return Json(result);
        }

        [HttpPost]
        public ActionResult PstFeasibility()
        {
            if (System.Web.HttpContext.Current.User != null)
            {
                // The file is read from the raw request rather than a bound parameter. The cookies
                // are used to set up the foreign session before the check runs.
                HttpPostedFileBase pstFileToFeasibilty = HttpContext.Request.Files[0];
                var request = HttpContext.Request.Cookies;
                SetForeignSessionByCookies(request);
                if (pstFileToFeasibilty != null)
                {
                    // The file name alone decides feasibility. A refusal is signalled both by a
                    // Failure body and an HTTP 500 status, so uploader widgets that only read the
                    // status code also see it.
                    if (feasibilityOfPstImport(pstFileToFeasibilty.FileName))
                    {
                        return Content(JsonConvert.SerializeObject(ReturnOperationResult.Success()), "application/json", Encoding.UTF8);
                    }
                    else
                    {
                        Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                        return Content(JsonConvert.SerializeObject(ReturnOperationResult.Failure()), "application/json", Encoding.UTF8);
                    }
                }
            }
            // No authenticated user, or no file, gets the same 500 and Failure response as an
            // infeasible file.
            Response.StatusCode = (int)HttpStatusCode.InternalServerError;
            return Content(JsonConvert.SerializeObject(ReturnOperationResult.Failure()), "application/json", Encoding.UTF8);
        }

        private QueuedOperationModel RetrieveQueuedOperation(int operationType)
        {
            // Returns the first queued operation of the given type. Data is dereferenced, and a
            // null return would make the callers' OrganizationMSOLId reads throw, so at least one
            // such operation must exist.
            var _QueueOperation = _queuedOperationServiceClient.GetQueuedOperation(operationType).Data.FirstOrDefault();
            return _QueueOperation;
        }

        /// <summary>
        /// Returns null to refuse, and otherwise the Import queued operation. The loaded mailbox is
        /// handed out through mailbox whenever the load succeeds, even if the check later refuses.
        /// </summary>
        private QueuedOperationModel FeasibilityOfPstImport(int mailboxId, out BRARENEX.Web.Models.Exchange.ExgMailboxModel mailbox, string operationName)
        {
            var mbx = _exhgMailboxClient.GetExgMailboxById(mailboxId);
            mailbox = null;
            if (mbx.IsSuccess && mbx.Data != null)
            {
                mailbox = mbx.Data;
            }
            else
            {
                return null;
            }

            var qks = JsonConvert.SerializeObject(new[]{(int)Common.Enums.QueuedOperationKeys.ExportExchangeMailboxToPst,
                                                        (int)Common.Enums.QueuedOperationKeys.ImportPstFileToExchangeMailbox});

            // Operations are matched by the mailbox's own ID in string form. An unsuccessful
            // lookup is not treated as a refusal.
            var qops = _queuedOperationServiceClient.GetOperationsInProgress(qks, mbx.Data.ID.ToString());
            if (qops.IsSuccess)
            {
                // Any running export or import for this mailbox blocks a new import.
                if (qops.Data.Count > 0)
                {
                    return null;
                }
            }
            return RetrieveQueuedOperation((int)Common.Enums.OperationTypes.Import);
        }

        [HttpPost]
        public ActionResult CancelPstImportRequest(int mailboxId)
        {
            // Import cancellation reuses the export cancel call, passing the PstImport request
            // type number as a string.
            var pstRequestType = ((int)Common.Enums.ExchangeMailboxPstRequestType.PstImport).ToString();
            var lastStatus = _exhgMailboxClient.CancelPstExportMailboxRequestByMailboxId(mailboxId, pstRequestType);
            if (lastStatus != null && lastStatus.IsSuccess && lastStatus.Data == true)
            {
                return Json(ReturnOperationResult.Success());
            }

            return Json(ReturnOperationResult.Failure());
        }

        #endregion

        #endregion

        #region Bulk Mailbox

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddBulkMailboxes(int organizationId)
        {
            // The bulk-create view gets the organization id and the current Create operation
            // status, so it can block while a create is running.
            ExgBulkMailboxesModel mailboxModel = new ExgBulkMailboxesModel();
            mailboxModel.OrganizationId = organizationId;
            mailboxModel.QueuedOperationStatus = _queuedOperationServiceClient.GetQueuedOperationStatus((int)Common.Enums.OperationTypes.Create);
            return View(mailboxModel);
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult BrowseCSVFile(int organizationId)
        {
            // Returns the organization id under Data with an empty Operation for the browse
            // widget. AllowGet is needed because this is fetched by GET.
            return Json(new { Operation = "", Data = new { OrganizationId = organizationId } }, JsonRequestBehavior.AllowGet);
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult CheckBulkFeasibilty(string fileName, int organizationId)
        {
            // The cache key is the type name "ref_FinanceModel", which is the key under which
            // feasibilityOfBulkMailboxes stores the bulk model after a successful check.
            ref_FinanceModel refFinance = new ref_FinanceModel();
            if (feasibilityOfBulkMailboxes(fileName, organizationId)) return View(BRARENEX.Common.Caching.MemoryCache.RetrieveFromCache<ExgBulkMailboxesModel>(refFinance.GetType().Name));
            else return View("CancelProcess");
        }

        [HttpPost]
        public ActionResult SaveBulkMailbox(ExgBulkMailboxesModel model)
        {
            // The posted keys are copied onto the mailbox collection so they are serialized along
            // with it.
            model.ExchangeMailboxes.QueuedOperationKeys = model.QueuedOperationKeys;
            var exchangeServerModel = _exhgMailboxClient.GetAvailableExchangeServers();
            ExchangeServerSearchModel exchangeServerSearchModel = new ExchangeServerSearchModel() { SearchCondition = new ExchangeServerSearchCondition() { OrganizationId = model.OrganizationId } };
            // Same first-server-in-organization lookup as AddMailbox. With no server, no MSOL id
            // is sent.
            var exchangeList = exchangeServerModel.Where(r => r.OrganizationId == model.OrganizationId).FirstOrDefault();
            if (exchangeList != null)
            {
                exchangeServerSearchModel.OrganizationMsolId = exchangeList.OrganizationMsolId;
                if (!string.IsNullOrEmpty(exchangeServerSearchModel.SearchCondition.CommandName))
                    exchangeServerSearchModel.SearchCondition.IsOnlyCommonActions = true;
            }
            PowerShellLogModel powerShellLogModel = new PowerShellLogModel();
            powerShellLogModel.OrganizationId = model.OrganizationId;
            powerShellLogModel.OrganizationMsolId = exchangeList?.OrganizationMsolId;
            powerShellLogModel.UserId = CommonHelpers.GetSessionUser().UserID;
            // ParamValue1 and ParamValue4 both carry the mailbox list as a JSON array.
            // OfType<ExgMailboxModel> skips null entries, so only actual mailbox models are
            // queued.
            var result = _queuedOperationServiceClient.RaiseQueuedOperation(JsonConvert.SerializeObject(new QueuedOperationModel
            {
                OperationType = (int)Common.Enums.OperationTypes.Create,
                OrganizationId = model.OrganizationId,
                OrganizationMSOLId = exchangeList?.OrganizationMsolId,
                ExecutionSequence = (int)Common.Enums.OperationOrderTypes.First,
                ServerRoleID = (int)Common.Enums.ExchangeServerRoles.MailboxRole,
                ServerType = (int)Common.Enums.UmbrellaServerType.Exchange,
                QueuedOperationKeyID = (int)Common.Enums.QueuedOperationKeys.CreateMailbox,
                ParamValue1 = JsonConvert.SerializeObject(model.ExchangeMailboxes.ExchangeMailboxList.OfType<ExgMailboxModel>().ToArray()),
                ParamValue2 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(ExchangeServerSearchModel), exchangeServerSearchModel),
                ParamValue3 = BRARENEX.Common.CommonFunctions.XmlSerializer.Serializer(typeof(PowerShellLogModel), powerShellLogModel),
                ParamValue4 = JsonConvert.SerializeObject(model.ExchangeMailboxes.ExchangeMailboxList.OfType<ExgMailboxModel>().ToArray()),
                ScheduleDateTimeUtc = DateTime.UtcNow
            }));
            return Json(result);
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditBulkMailboxes(int organizationId)
        {
            ExgBulkMailboxesModel mailboxModel = new ExgBulkMailboxesModel();
            mailboxModel.OrganizationId = organizationId;
            // Looks up the status of Update operations rather than Create, for the bulk-edit view.
            mailboxModel.QueuedOperationStatus = _queuedOperationServiceClient.GetQueuedOperationStatus((int)Common.Enums.OperationTypes.Update);
            return View(mailboxModel);
        }

        [HttpPost]
        public ActionResult EditBulkMailboxes(ExgEditBulkMailboxModel model)
        {
            // Bulk edits are queued as one UpdateExchangeMailboxes operation with the mailbox
            // array as JSON in ParamValue1. The MSOL id is taken from an existing Update queued
            // operation.
            var result = _queuedOperationServiceClient.RaiseQueuedOperation(JsonConvert.SerializeObject(new QueuedOperationModel
            {
                OperationType = (int)Common.Enums.OperationTypes.Update,
                OrganizationId = model.OrganizationId,
                OrganizationMSOLId = RetrieveQueuedOperation((int)Common.Enums.OperationTypes.Update).OrganizationMSOLId,
                ExecutionSequence = (int)Common.Enums.OperationOrderTypes.First,
                ServerRoleID = (int)Common.Enums.ExchangeServerRoles.MailboxRole,
                ServerType = (int)Common.Enums.UmbrellaServerType.Exchange,
                QueuedOperationKeyID = (int)Common.Enums.QueuedOperationKeys.UpdateExchangeMailboxes,
                ParamValue1 = JsonConvert.SerializeObject(model.ExchangeMailboxes.ExchangeMailboxList.OfType<ExgMailboxModel>().ToArray())
            }));
            return Json(result);
        }

        [HttpPost]
        public ActionResult CheckFeasibility(IEnumerable<HttpPostedFileBase> files, int organizationId)
        {
            // The cached value is read as dynamic only so it can be replaced and its runtime type
            // name used as the cache key further down.
            var list = BRARENEX.Common.Caching.MemoryCache.RetrieveFromCache<dynamic>("ExgBulkMailboxesModel");
            ExgBulkMailboxesModel bulkMailboxesModel = new ExgBulkMailboxesModel();
            ExgBulkMailboxPreviewModel previewModel = new ExgBulkMailboxPreviewModel();
            foreach (var item in files)
            {
                bulkMailboxesModel = new ExgBulkMailboxesModel();
                ExchangeMailboxesModel exchangeMailboxesModel = new ExchangeMailboxesModel();
                List<ExgMailboxModel> exgMailboxModel = new List<ExgMailboxModel>();
                // The whole uploaded file is read into one string. Each element produced from it
                // by Array2toArray1 is then treated as one CSV row.
                List<string> items = new List<string>()
                    {
                        item.InputStream.ConvertStreamToString()
                    };

                // All is used only to visit every row. The lambda always returns true, so it never
                // stops early.
                items.Array2toArray1().All((r) =>
                {
                    var i = r.Split(',');

                    exgMailboxModel.Add(new ExgMailboxModel()
                    {
                        Name = i[0],
                        DisplayName = i[1],
                        ID = BRARENEX.Common.FunctionHandlers.Try<int>((t) => { return Convert.ToInt32(i[2]); }, 0),
                        SecondaryEmail = i[3],
                        CreateArchive = BRARENEX.Common.FunctionHandlers.Try((t) => { return Convert.ToBoolean(i[4].ToUpper()); }, false)

                    });
                    return true;
                });

                // The MSOL id comes from an existing Create queued operation.
                exchangeMailboxesModel.OrganizationMSOLId = RetrieveQueuedOperation((int)Common.Enums.OperationTypes.Create).OrganizationMSOLId;
                exchangeMailboxesModel.ExchangeMailboxList = exgMailboxModel;
                bulkMailboxesModel.ExchangeMailboxes = exchangeMailboxesModel;

                previewModel = new ExgBulkMailboxPreviewModel();
                previewModel.ExchangeMailboxes = exchangeMailboxesModel;
                previewModel.OrganizationId = organizationId;

                if (bulkMailboxesModel != null && bulkMailboxesModel.ExchangeMailboxes != null && bulkMailboxesModel.ExchangeMailboxes.ExchangeMailboxList != null && bulkMailboxesModel.ExchangeMailboxes.ExchangeMailboxList.Count > 0)
                {
                    // The service re-checks the parsed list for creation. On failure the browser
                    // is sent to CheckBulkFeasibilty, with the file name URL-encoded and
                    // showbackButton=true.
                    if (_exhgMailboxClient.List<ExgMailboxModel>(out var exgMailboxes, MVCSublanguage.Check_Feasibility_Of_Bulk_Mailboxes, bulkMailboxesModel.ExchangeMailboxes.ExchangeMailboxList, Common.Enums.OperationTypes.Create, 0, 0, bulkMailboxesModel.ExchangeMailboxes.OrganizationMSOLId))
                        bulkMailboxesModel.ExchangeMailboxes.ExchangeMailboxList = exgMailboxes.ToList();
                    else
                        return new RedirectResult("CheckBulkFeasibilty?fileName=" + HttpUtility.UrlEncode(item.FileName) + "&organizationId=" + organizationId + "&showbackButton=true");
                }
                // After this assignment the cache key list.GetType().Name is
                // "ExgBulkMailboxesModel". With several files, each pass overwrites both cache
                // entries, so only the last file's model remains.
                list = bulkMailboxesModel;
                BRARENEX.Common.Caching.MemoryCache.InsertIntoCache(list.GetType().Name, list);
                // The same model is also stored under "ExgLitigationHoldStaticResource".
                BRARENEX.Common.Caching.MemoryCache.InsertIntoCache("ExgLitigationHoldStaticResource", bulkMailboxesModel);
            }
            previewModel.showbackButton = false;
            // One preview operation is queued after all files are processed. ParamValue1 holds the
            // last file's mailboxes as JSON and ParamValue2 their IDs as a JSON array.
            var result = _queuedOperationServiceClient.RaiseQueuedOperation(JsonConvert.SerializeObject(new QueuedOperationModel
            {
                OperationType = (int)Common.Enums.OperationTypes.PreviewBulkMailbox,
                OrganizationId = previewModel.OrganizationId,
                OrganizationMSOLId = RetrieveQueuedOperation((int)Common.Enums.OperationTypes.PreviewBulkMailbox).OrganizationMSOLId,
                ExecutionSequence = (int)Common.Enums.OperationOrderTypes.First,
                ServerRoleID = (int)Common.Enums.ExchangeServerRoles.MailboxRole,
                ServerType = (int)Common.Enums.UmbrellaServerType.Exchange,
                QueuedOperationKeyID = (int)Common.Enums.QueuedOperationKeys.PreviewBulkMailbox,
                ParamValue1 = JsonConvert.SerializeObject(previewModel.ExchangeMailboxes.ExchangeMailboxList.OfType<ExgMailboxModel>().ToArray()),
                ParamValue2 = JsonConvert.SerializeObject(bulkMailboxesModel.ExchangeMailboxes.ExchangeMailboxList.OfType<ExgMailboxModel>().ToArray().Select(t => t.ID))
            }));
            return Json(result);
        }

        /// <summary>
        /// Same CSV parsing as CheckFeasibility, followed by two gates: ExgValidation checks
        /// display names and email addresses, then the service feasibility call checks creation.
        /// Only when both pass is the model cached under "ref_FinanceModel" and
        /// "ExgLitigationHoldStaticResource".
        /// </summary>
        private bool feasibilityOfBulkMailboxes(string csvContent)
        {
            ref_FinanceModel refFinance = new ref_FinanceModel();

            ExchangeMailboxesModel exchangeMailboxesModel = new ExchangeMailboxesModel();
            List<ExgMailboxModel> exgMailboxModel = new List<ExgMailboxModel>();
            List<string> items = new List<string>()
                    {
                        csvContent
                    };

            items.Array2toArray1().All((r) =>
            {
                var i = r.Split(',');

                exgMailboxModel.Add(new ExgMailboxModel()
                {
                    Name = i[0],
                    DisplayName = i[1],
                    ID = BRARENEX.Common.FunctionHandlers.Try<int>((t) => { return Convert.ToInt32(i[2]); }, 0),
                    SecondaryEmail = i[3],
                    CreateArchive = BRARENEX.Common.FunctionHandlers.Try((t) => { return Convert.ToBoolean(i[4].ToUpper()); }, false)

                });
                return true;
            });

            exchangeMailboxesModel.OrganizationMSOLId = RetrieveQueuedOperation((int)Common.Enums.OperationTypes.Create).OrganizationMSOLId;
            exchangeMailboxesModel.ExchangeMailboxList = exgMailboxModel;

            BRARENEX.Models.OperationStatusModel operationStatus = new BRARENEX.Models.OperationStatusModel() { OperationName = BRARENEX.Common.Constants.KeyConstants.ALERT_CHECK_IF_IT_IS_FEASIBLE_TO_CREATE_BULK_USER_MAILBOXES };

            var checkForDisplaynameAndEmail = ExgValidation.ValidateExchangeMailboxList(exchangeMailboxesModel.ExchangeMailboxList);
            // Validation success with Data true adds its status. Data false adds its SystemError.
            // IsSuccess false with Data true adds neither.
            if (checkForDisplaynameAndEmail.IsSuccess && checkForDisplaynameAndEmail.Data)
                operationStatus.AddOperationStatus(checkForDisplaynameAndEmail);
            else if (!checkForDisplaynameAndEmail.Data)
                operationStatus.AddError(checkForDisplaynameAndEmail.SystemError);

            // operationStatus.Success, built from the validation step above, decides whether the
            // service check runs at all.
            if (operationStatus.Success)
            {
                if (exchangeMailboxesModel != null && exchangeMailboxesModel.ExchangeMailboxList != null && exchangeMailboxesModel.ExchangeMailboxList.Count > 0)
                {
                    // A service refusal returns false before anything is cached, so the previous
                    // cache entries stay in place.
                    if (_exhgMailboxClient.List<ExgMailboxModel>(out var exgMailboxes, MVCSublanguage.Check_Feasibility_Of_Bulk_Mailboxes, exchangeMailboxesModel.ExchangeMailboxList, Common.Enums.OperationTypes.Create, 0, 0, exchangeMailboxesModel.OrganizationMSOLId))
                        exchangeMailboxesModel.ExchangeMailboxList = exgMailboxes.ToList();
                    else
                        return false;
                }

                ExgBulkMailboxesModel bulkMailboxesModel = new ExgBulkMailboxesModel();
                bulkMailboxesModel.ExchangeMailboxes = exchangeMailboxesModel;
                BRARENEX.Common.Caching.MemoryCache.InsertIntoCache(refFinance.GetType().Name, bulkMailboxesModel);
                BRARENEX.Common.Caching.MemoryCache.InsertIntoCache("ExgLitigationHoldStaticResource", bulkMailboxesModel);
                return true;
            }

            return false;
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult BrowseUserPhoto(int mailboxId)
        {
            // Photo upload browse view rendered without a model.
            return View("_SetUplodPhoto");
        }

        #region user photo upload

        public ActionResult AddUserPhoto(IEnumerable<HttpPostedFileBase> files, int mailboxId)
        {
            // Convert.ToInt32 returns 0 for a missing setting, which makes every upload fail the
            // size check below.
            var photoMaximumSize = Convert.ToInt32(ConfigurationManager.AppSettings["ExgUserPhotoMaximumSize"]);

            // Only the first file is checked, and strictly: with a limit of 102400, a file of
            // exactly 102400 bytes is refused. Success here does not store the photo; that happens
            // in CreateSetUserPhotoRequest.
            if (files.First().ContentLength < photoMaximumSize)
            {
                return Json(ReturnOperationResult.Success());
            }
            else return Json(ReturnOperationResult.Failure());
        }

        [HttpPost]
        public ActionResult CreateSetUserPhotoRequest(string fileName, int mailboxId)
        {
            ExgMailboxModel mailbox = null;
            var checkMailbox = _exhgMailboxClient.GetExgMailboxById(mailboxId);
            // Only Data is checked, not IsSuccess. A missing mailbox ends the request with Failure
            // before anything is queued.
            if (checkMailbox.Data != null)
            {
                mailbox = checkMailbox.Data;
            }
            if (mailbox == null)
            {
                return Json(ReturnOperationResult.Failure());
            }
            // The photo change is queued with Status Waiting, as an Update operation keyed
            // SetUserPhoto, using the mailbox's own MSOL id and target directory.
            var queuedOperation = JsonConvert.SerializeObject(new QueuedOperationModel
            {
                OperationType = (int)Common.Enums.OperationTypes.Update,
                OrganizationMSOLId = mailbox.OrganizationMSOLId,
                ExecutionSequence = (int)Common.Enums.OperationOrderTypes.First,
                ServerRoleID = (int)Common.Enums.ExchangeServerRoles.MailboxRole,
                ServerType = (int)Common.Enums.UmbrellaServerType.Exchange,
                Status = (int)Common.Enums.OperationStatusTypes.Waiting,
                QueuedOperationKeyID = (int)Common.Enums.QueuedOperationKeys.SetUserPhoto,
                ParamValue1 = Newtonsoft.Json.JsonConvert.SerializeObject(new ExchangeMailboxSetUserPhotoRequesModel
                {
                    ID = mailboxId,
                    MailboxServerRoleID = mailbox.ServerRoleID,
                    PhotoPath = fileName.TrimStart("(_)".ToCharArray()).TrimEnd("(_)".ToCharArray()),
                    TargetDirPath = mailbox.TargetDirPath
                }),
                ScheduleDateTimeUtc = DateTime.UtcNow,
            });
            var result = _queuedOperationServiceClient.RaiseQueuedOperation(queuedOperation);
            return Json(result);
        }


        [HttpPost]
        public ActionResult RemoveUserPhoto(int mailboxId)
        {
            ExgMailboxModel mailbox = null;
            // Same mailbox guard as CreateSetUserPhotoRequest: no data means Failure and nothing
            // is queued.
            var checkMailbox = _exhgMailboxClient.GetExgMailboxById(mailboxId);
            if (checkMailbox.Data != null)
            {
                mailbox = checkMailbox.Data;
            }
            if (mailbox == null)
            {
                return Json(ReturnOperationResult.Failure());
            }

            // Removal is queued as a Remove operation keyed RemoveUserPhoto. It carries the
            // mailbox id, server role and target directory but no photo path.
            var queuedOperation = JsonConvert.SerializeObject(new QueuedOperationModel
            {
                OperationType = (int)Common.Enums.OperationTypes.Remove,
                OrganizationMSOLId = mailbox.OrganizationMSOLId,
                ExecutionSequence = (int)Common.Enums.OperationOrderTypes.First,
                ServerRoleID = (int)Common.Enums.ExchangeServerRoles.MailboxRole,
                ServerType = (int)Common.Enums.UmbrellaServerType.Exchange,
                Status = (int)Common.Enums.OperationStatusTypes.Waiting,
                QueuedOperationKeyID = (int)Common.Enums.QueuedOperationKeys.RemoveUserPhoto,
                ParamValue1 = Newtonsoft.Json.JsonConvert.SerializeObject(new ExchangeMailboxRemoveUserPhotoRequestModel
                {
                    ID = mailboxId,
                    MailboxServerRoleID = mailbox.ServerRoleID,
                    TargetDirPath = mailbox.TargetDirPath
                }),
                ScheduleDateTimeUtc = DateTime.UtcNow,
            });
            var result = _queuedOperationServiceClient.RaiseQueuedOperation(queuedOperation);
            return Json(result);
        }

        #endregion

        #region data and mailbox type change

        [HttpPost]
        public JsonResult ChangeMailboxType(int mailboxId)
        {
            OperationResult operationResult = new OperationResult();
            // The current type decides the direction: a user mailbox becomes shared and a shared
            // mailbox becomes a user mailbox. Any other type maps to key 0.
            var mailboxType = _exhgMailboxClient.GetExgMailboxById(mailboxId);
            if (mailboxType.IsSuccess)
            {
                // The in-progress check reuses ExgMailboxModel, passing the queued-operation key
                // in ID and the current Exchange org in OrganizationId. IsSuccess is true only
                // when no such conversion is already running.
                operationResult.IsSuccess = !_exhgMailboxClient.IsQueuedOperationInProgress(new ExgMailboxModel()
                {
                    ID = (mailboxType.Data.MbxType == (int)Common.Enums.ExchangeMailboxType.UserMailbox)
                            ? (int)BRARENEX.Web.Common.Enums.QueuedOperationKeys.ChangeMailboxToShared
                            : (mailboxType.Data.MbxType == (int)Common.Enums.ExchangeMailboxType.SharedMailbox)
                                ? (int)BRARENEX.Web.Common.Enums.QueuedOperationKeys.ChangeMailboxToUser
                                : 0,
                    OrganizationId = _exgConfServiceClient.GetCurrentOrganizationDetails().Data.ExchangeOrgId
                });

                if (!operationResult.IsSuccess)
                {
                    // A conversion already in progress is answered with the unsuccessful result
                    // and nothing is queued.
                    return Json(operationResult, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    // The conversion is queued as an Update with the same key choice as the check
                    // above and the mailbox id as JSON in ParamValue1. The organization details
                    // are fetched a second time for this.
                    var queuedOperation = JsonConvert.SerializeObject(new QueuedOperationModel
                    {
                        OperationType = (int)Common.Enums.OperationTypes.Update,
                        OrganizationId = _exgConfServiceClient.GetCurrentOrganizationDetails().Data.ExchangeOrgId,
                        OrganizationMSOLId = RetrieveQueuedOperation((int)Common.Enums.OperationTypes.Update).OrganizationMSOLId,
                        ExecutionSequence = (int)Common.Enums.OperationOrderTypes.First,
                        ServerRoleID = (int)Common.Enums.ExchangeServerRoles.MailboxRole,
                        ServerType = (int)Common.Enums.UmbrellaServerType.Exchange,
                        QueuedOperationKeyID = (mailboxType.Data.MbxType == (int)Common.Enums.ExchangeMailboxType.UserMailbox)
                            ? (int)BRARENEX.Web.Common.Enums.QueuedOperationKeys.ChangeMailboxToShared
                            : (mailboxType.Data.MbxType == (int)Common.Enums.ExchangeMailboxType.SharedMailbox)
                                ? (int)BRARENEX.Web.Common.Enums.QueuedOperationKeys.ChangeMailboxToUser
                                : 0,
                        ParamValue1 = Newtonsoft.Json.JsonConvert.SerializeObject(new
                        {
                            mailboxId = mailboxId
                        }),
                        ScheduleDateTimeUtc = DateTime.UtcNow
                    });
                    var result = _queuedOperationServiceClient.RaiseQueuedOperation(queuedOperation);
                    return Json(result);
                }
            }
            else
            {
                // When the mailbox lookup fails, the new OperationResult is returned as created,
                // without any fields set here.
                return Json(operationResult, JsonRequestBehavior.AllowGet);
            }
        }

        #endregion

        #region email signature

        public ActionResult EmailSignature(int mailboxId)
        {
            // Signature partial rendered without a model.
            return PartialView("_EmailSignature");
        }

        public ActionResult AddEmailSignature(ExchangeMailboxEmailSignatureModel model)
        {
            // Returns an empty data string without using the posted signature model.
            return Json(new { data = "" });
        }

        #endregion


        #endregion
    }
}
