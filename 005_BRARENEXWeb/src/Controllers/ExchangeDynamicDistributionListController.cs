/*
 * Serves the pages and AJAX endpoints for managing Exchange dynamic distribution lists: the
 * per-organization list, creation, deletion, advanced properties, membership rules, email
 * addresses, send-on-behalf, send-as, accepted and rejected senders, and an administrator browse
 * popup. Every action hands the real work to one service client held in a field, then renders a
 * named view, returns JSON for client-side script, or redirects. POST actions check the model,
 * call the matching save method and, on success, set a session flag marking the save as
 * successful. The GET edit pages clear the session's redirect origin only when that flag is
 * absent, so a flag set by an earlier save keeps the origin in place for the next page load.
 */
#region Namespaces

using System;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Common.Constants;
using Status = BRARENEX.Common.Models.StatusMessage;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Option;
using Resources;

#endregion

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session state lets requests from one session run at the same time instead of
    /// queuing behind the session lock.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ExchangeDynamicDistributionListController : BaseController
    {
        /// <summary>
        /// The single service client that every action goes through; it is created once per
        /// controller instance and never replaced.
        /// </summary>
        private readonly ExchangeDynamicDistributionListServiceClient _exchangeDynamicDistributionListServiceClient;

        #region Constructor

        public ExchangeDynamicDistributionListController()
        {
            _exchangeDynamicDistributionListServiceClient = new ExchangeDynamicDistributionListServiceClient();
        }

        #endregion

        /// <summary>
        /// Dynamic Dl Member List
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int organizationId, string organizationName = "")
        {
            // The settings may come back null; both column flags below then fall back to false.
            EmailHostedCasDisplayModel generalFeaturesAndSettings =
                 _exchangeDynamicDistributionListServiceClient.GetEmailHostedCasFeatureAndSetting(organizationId);

            // The OWA column is hidden when there are no settings, or when the caller is not an
            // Id4 admin and has no active OWA licence; otherwise the service's own flag decides.
            // For example, a non-admin without a licence gets false even if ShowOWAColumn is true,
            // while an Id4 admin sees the service value regardless of licence.
            var dynamicDistributionListModel = new ExchangeDynamicListDisplayModel
            {
                OrganizationId = organizationId,
                OrganizationName = organizationName,
                ShowActiveSyncColumn = generalFeaturesAndSettings != null && generalFeaturesAndSettings.ShowActiveSyncColumn,
                ShowOwaColumn = (generalFeaturesAndSettings == null || (!generalFeaturesAndSettings.CallerIsId4Admin && generalFeaturesAndSettings.DoesNotHaveActiveOWALicense))
                            ? false
                            : generalFeaturesAndSettings.ShowOWAColumn,
            };

            // Only the organization and column flags are passed; the view loads the list rows
            // itself.
            return View("ExchangeDynamicDistributionListView", dynamicDistributionListModel);

        }

        #region Detail View

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult DynamicDistributionListDashboard(int listId)
        {
           // The summary for the given list is passed to the dashboard view without any checks or
           // changes.
           return View("ExchangeDynamicDistributionListDashboardView", _exchangeDynamicDistributionListServiceClient.GetExchangeDynamicDlSummaryDetails(listId));
        }
        #region Add Dynamic Distribution List

        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult AddDynamicDistributionList(int organizationId)
        {
            // The full organization dropdown is fetched first and then narrowed, so the form can
            // only offer the organization the page was opened for.
            var viewModel = new ExchangeDynamicListModel()
            {
                OrganizationList = _exchangeDynamicDistributionListServiceClient.GetOrganizationListDropDown()
            };

            // The organization id is compared as its default string form against each option
            // value, so the id 42 matches only an option whose value is exactly "42".
            viewModel.OrganizationList = viewModel.OrganizationList.Where(p => p.Value == organizationId.ToString()).ToList();
            // If no option matched, OrganizationId is left null and the dropdown is empty.
            viewModel.OrganizationId = viewModel.OrganizationList.Select(p => p.Value).FirstOrDefault();

            return View("AddExchangeDynamicDistributionListView", viewModel);
        }

        /// <summary>
        /// On success the client gets JSON with the new record id; on any other outcome the form is
        /// sent back as a partial view for redisplay.
        /// </summary>
        [HttpPost]
        public ActionResult AddDynamicDistributionList(ExchangeDynamicListModel model)
        {
            if (ModelState.IsValid)
            {
                // The redirect origin is written before the service call, so it is set even when
                // validation fails on the service side.
                Session[HCSessionKeys.RedirectedFrom] = "Member";

                var status =_exchangeDynamicDistributionListServiceClient.AddExchangeDynamicDistributionList(model);

                if (status.StatusCode == ResultStatusCode.Success)
                {
                    Session[HCSessionKeys.IsSaveSuccessful] = true;
                    // The record id is formatted with the invariant culture so the client always
                    // receives plain digits.
                    return Json(new
                    {
                        isSaveSuccessful = true,
                        distributionListId = status.RecordId.ToString(CultureInfo.InvariantCulture)
                    }, JsonRequestBehavior.AllowGet);
                }

                // Only a validation error puts the service's message into the summary; other
                // failure codes re-render the form with no added message.
                if (status.StatusCode == ResultStatusCode.ValidationError)
                {
                    ModelState.AddModelError("SummaryError", status.StatusMessage);
                }
            }

            return PartialView("AddExchangeDynamicDistributionListView", model);
        }

        #endregion

        #region Delete Dynamic Distribution List

        /// <summary>
        /// The service returns a plain success flag, which is passed on as a route value to the
        /// operations list so that page can report the outcome.
        /// </summary>
        public ActionResult DeleteDynamicDistributionList(int distributionListId)
        {
            bool status = _exchangeDynamicDistributionListServiceClient.DeleteExchangeDynamicDl(distributionListId);

            return RedirectToAction("OperationalListDetails", "Operations",
                new { operationId = OperationIdConstants.DynamicDistributionList, isSaveSuccessful = status });
        }      

        #endregion

        #region Edit Dynamic Distribution List Advance Properties

        /// <summary>
        /// When no save has just succeeded, the redirect origin is cleared before the page loads.
        /// </summary>
        [HttpGet]
        public ActionResult EditDynamicDlAdvanceProperties(int distributionListId)
        {
            // Only the next line belongs to this if; the service call below always runs.
            if (Session[HCSessionKeys.IsSaveSuccessful] == null)
            Session[HCSessionKeys.RedirectedFrom] = null;
            
            var editDynamicDlAdvanceProperties =
                _exchangeDynamicDistributionListServiceClient.GetDynamicDlAdvanceProperties(distributionListId);

           
            return View("EditExchangeDynamicDistributionListAdvancePropertiesView", editDynamicDlAdvanceProperties);
        }


        /// <summary>
        /// The posted model is re-rendered as given, whether the save succeeded, failed or was
        /// skipped for invalid input; only the session flag tells the outcomes apart.
        /// </summary>
        [HttpPost]
        public ActionResult EditDynamicDlAdvanceProperties(ExchangeDynamicListAdvPropModel propModel)
        {
            if (ModelState.IsValid)
            {
                var status = _exchangeDynamicDistributionListServiceClient
                                .EditDynamicDlAdvanceProperties(propModel);

                if (status.StatusCode == ResultStatusCode.Success)
                {
                    Session[HCSessionKeys.IsSaveSuccessful] = true;
                }
            }
            return View("EditExchangeDynamicDistributionListAdvancePropertiesView", propModel);
        }

        #endregion

        #region Edit Dynamic Distribution List Member

        /// <summary>
        /// The session rule here matches the advanced-properties GET: the redirect origin is
        /// cleared only when no save flag is set.
        /// </summary>
        [HttpGet]
        public ActionResult EditDynamicDistributionListMember(int distributionListId)
        {
            if (Session[HCSessionKeys.IsSaveSuccessful] == null)
                Session[HCSessionKeys.RedirectedFrom] = null;

            var model = _exchangeDynamicDistributionListServiceClient.GetDynamicDlRuleListMembers(distributionListId);
            // A fresh rules model with AllRecipient chosen is attached so the add-rule form starts
            // from the all-recipients option.
            model.ExchangeOperationModel = new ExchangeDynamicListRulesModel
            {
                ExchangeDeliveryMemberSelection = DistributionListMember.AllRecipient
            };

            return View("EditExchangeDynamicDistributionListRulesView", model);
        }

        /// <summary>
        /// After the save attempt the page is always rebuilt from the service, so the posted rules
        /// are not shown back; the form resets to AllRecipient and the member list reflects
        /// whatever the service now holds.
        /// </summary>
        [HttpPost]
        public ActionResult EditDynamicDistributionListMember(ExchangeDynamicListRulesModel rules)
        {
            if (ModelState.IsValid)
            {
                var status = _exchangeDynamicDistributionListServiceClient.AddDynamicDistributionListRule(rules);

                if (status.StatusCode == ResultStatusCode.Success)
                {
                    Session[HCSessionKeys.IsSaveSuccessful] = true;
                }
            }

            var model = _exchangeDynamicDistributionListServiceClient
                .GetDynamicDlRuleListMembers(rules.DistributionListId);
            model.ExchangeOperationModel = new ExchangeDynamicListRulesModel
            {
                ExchangeDeliveryMemberSelection = DistributionListMember.AllRecipient
            };

            return View("EditExchangeDynamicDistributionListRulesView", model);
        }

        /// <summary>
        /// Deletes the dynamic distribution list rule.
        /// </summary>
        /// <param name="distributionListId">The distribution list identifier.</param>
        /// <param name="ruleName">Name of the rule.</param>
        public JsonResult DeleteDynamicDistributionListRule(int distributionListId, string ruleName)
        {
            var status = _exchangeDynamicDistributionListServiceClient
                        .DeleteDynamicDistributionListRule(distributionListId, ruleName);

            // The save flag is set only on success, and the JSON reports the same success test to
            // the caller.
            if (status.StatusCode == ResultStatusCode.Success)
            {
                Session[HCSessionKeys.IsSaveSuccessful] = true;
            }

            return Json(new
            {
                isDeleteSuccessful = status.StatusCode == ResultStatusCode.Success
            }, JsonRequestBehavior.AllowGet);

        }

        #endregion

        #region Edit Dynamic DL Email addresses

        /// <summary>
        /// Builds the edit page model by copying the id, primary SMTP address, runspace,
        /// organization and enabled state out of the address listing, and keeps the whole listing
        /// as well for the address grid.
        /// </summary>
        public ActionResult EditDynamicDistributionListEmailAddresses(int distributionListId)
        {
            DistributionListEmailAddressModel emailModel =
               _exchangeDynamicDistributionListServiceClient.ListExchangeDynamicDistributionListEmailAddresses(
                                                                                           distributionListId);

            var updateModel = new ExchangeDistributionListModel
            {
                DistributionListId = emailModel.DistributionListId,
                PrimarySmtpAddress = emailModel.PrimarySmtpAddress,
                RunspaceId = emailModel.RunspaceId,
                OrganizationMSOLId = emailModel.OrganizationMSOLId,
                IsEnabled = emailModel.IsEnabled,
                DistributionListEmailAddress = emailModel
            };

            return View("EditDynamicDistributionListEmailAddressView", updateModel);
        }

        /// <summary>
        /// Returns only the address grid partial, for refreshing it without reloading the page.
        /// </summary>
        public PartialViewResult ListDynamicDistributionListEmailAddresses(int distributionListId)
        {
            DistributionListEmailAddressModel model =
                _exchangeDynamicDistributionListServiceClient.ListExchangeDynamicDistributionListEmailAddresses(distributionListId);

            return PartialView("_EditDynamicDistributionListEmailListView", model);
        }

        /// <summary>
        /// The service returns a message string, where null or empty means success. The address
        /// list is fetched and rendered after the call in both cases, but the HTML is sent only on
        /// success; on failure the response carries the error type and message instead.
        /// </summary>
        public JsonResult AddDynamicDistributionListEmailAddresses(int distributionListId, string emailaddress, string organizationMSOLId = "")
        {
            var statusMessage =
               _exchangeDynamicDistributionListServiceClient.AddDynamicDistributionListEmailAddresses(distributionListId, emailaddress, organizationMSOLId);

            DistributionListEmailAddressModel model =
               _exchangeDynamicDistributionListServiceClient.ListExchangeDynamicDistributionListEmailAddresses(distributionListId);

            // Addresses are joined with commas into one string, so a list of A and B becomes
            // "A,B".
            ExchangeDistributionListModel exchangeDlModel = new ExchangeDistributionListModel
            {
                DistributionListEmailAddress = model,
                AddressesInSingleCSV = string.Join(",", model.EmailAddressList),
                PrimaryAddress = model.PrimarySmtpAddress,
                DistributionListId = distributionListId
            };

            string emailHtml = RenderRazorViewToString("_EditDynamicDistributionListEmailListView", exchangeDlModel);
            if (!String.IsNullOrEmpty(statusMessage))
            {
                return Json(new Status
                {
                    Type = MessageType.Error.ToString(),
                    Messages = new System.Collections.Generic.List<string> { statusMessage }
                }, JsonRequestBehavior.AllowGet);
            }

            // On success Type is not set and the single message is the rendered grid HTML, which
            // the client places on the page.
            return Json(new Status
            {
                Messages = new System.Collections.Generic.List<string> { emailHtml }
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Follows the same steps as adding an address: call the service, re-read the list, render
        /// the grid, then return either the error message or the HTML.
        /// </summary>
        public JsonResult DeleteDynamicDistributionListEmailAddresses(int distributionListId, string emailaddress, string organizationMSOLId = "")
        {
            var statusMessage =
                 _exchangeDynamicDistributionListServiceClient.DeleteDynamicDistributionListEmailAddresses(distributionListId, emailaddress, organizationMSOLId);

            DistributionListEmailAddressModel model =
                _exchangeDynamicDistributionListServiceClient.ListExchangeDynamicDistributionListEmailAddresses(distributionListId);

            ExchangeDistributionListModel exchangeDlModel = new ExchangeDistributionListModel
            {
                DistributionListEmailAddress = model,
                AddressesInSingleCSV = string.Join(",", model.EmailAddressList),
                PrimaryAddress = model.PrimarySmtpAddress,
                DistributionListId = distributionListId
            };

            string emailHtml = RenderRazorViewToString("_EditDynamicDistributionListEmailListView", exchangeDlModel);
            if (!String.IsNullOrEmpty(statusMessage))
            {
                return Json(new Status
                {
                    Type = MessageType.Error.ToString(),
                    Messages = new System.Collections.Generic.List<string> { statusMessage }
                }, JsonRequestBehavior.AllowGet);
            }

            return Json(new Status
            {
                Messages = new System.Collections.Generic.List<string> { emailHtml }
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Follows the same steps as adding an address, and the primary address in the re-read list
        /// reflects the new primary after a successful change.
        /// </summary>
        public JsonResult SetPrimaryDynamicDistributionListEmailAddresses(int distributionListId, string emailaddress, string organizationMSOLId = "")
        {
            var statusMessage =
               _exchangeDynamicDistributionListServiceClient.SetPrimaryDynamicDistributionListEmailAddresses(distributionListId, emailaddress, organizationMSOLId);

            DistributionListEmailAddressModel model =
                _exchangeDynamicDistributionListServiceClient.ListExchangeDynamicDistributionListEmailAddresses(distributionListId);

            ExchangeDistributionListModel exchangeDlModel = new ExchangeDistributionListModel
            {
                DistributionListEmailAddress = model,
                AddressesInSingleCSV = string.Join(",", model.EmailAddressList),
                PrimaryAddress = model.PrimarySmtpAddress,
                DistributionListId = distributionListId
            };

            string emailHtml = RenderRazorViewToString("_EditDynamicDistributionListEmailListView", exchangeDlModel);
            if (!String.IsNullOrEmpty(statusMessage))
            {
                return Json(new Status
                {
                    Type = MessageType.Error.ToString(),
                    Messages = new System.Collections.Generic.List<string> { statusMessage }
                }, JsonRequestBehavior.AllowGet);
            }

            return Json(new Status
            {
                Messages = new System.Collections.Generic.List<string> { emailHtml }
            }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Dynamic Distribution List Member Actions

        /// <summary>
        /// Loads the current send-on-behalf recipients for the list and shows them in the edit
        /// view.
        /// </summary>
        public ActionResult DynamicDistributionListSendOnBehalf(int distributionListId)
        {
            var model =_exchangeDynamicDistributionListServiceClient
                        .DynamicDistributionListSendOnBehalfList(distributionListId);

            return View("EditExchangeDynamicDistributionListSendOnBehalfView", model);
        }

        /// <summary>
        /// A valid post returns JSON with the save outcome; an invalid model returns null, which
        /// MVC sends as an empty response.
        /// </summary>
        [HttpPost]
        public ActionResult SaveDynamicDistributionListSendOnBehalf(ExchangeDistributionListSendOnBehalfModel distributionListRecipients)
        {
            if (ModelState.IsValid)
            {
                var status = _exchangeDynamicDistributionListServiceClient
                            .SaveDynamicDistributionListSendOnBehalf(distributionListRecipients);

                if (status.StatusCode == ResultStatusCode.Success)
                {
                    Session[HCSessionKeys.IsSaveSuccessful] = true;
                }

                return Json(new
                {
                    isSaveSuccessful = status.StatusCode == ResultStatusCode.Success
                }, JsonRequestBehavior.AllowGet);
            }

            return null;
        }

        /// <summary>
        /// The GET and POST forms of this action share a name and are told apart by the POST
        /// attribute and the parameter type.
        /// </summary>
        public ActionResult DynamicDistributionListAcceptedSenders(int distributionListId)
        {
            var model = _exchangeDynamicDistributionListServiceClient
                        .DynamicDistributionListAcceptedSender(distributionListId);

            return View("EditExchangeDynamicDistributionListAcceptedSendersView", model);
        }

        [HttpPost]
        public ActionResult DynamicDistributionListAcceptedSenders(ExchangeDistributionListAcceptedSenderModel distributionListAcceptedSender)
        {
            // Same pattern as send-on-behalf: save, set the session flag on success, and report
            // the outcome as JSON, or an empty response when the model is invalid.
            if (ModelState.IsValid)
            {
                var status = _exchangeDynamicDistributionListServiceClient
                            .SaveDynamicDistributionListAcceptedSender(distributionListAcceptedSender);

                if (status.StatusCode == ResultStatusCode.Success)
                {
                    Session[HCSessionKeys.IsSaveSuccessful] = true;
                }

                return Json(new
                {
                    isSaveSuccessful = status.StatusCode == ResultStatusCode.Success
                }, JsonRequestBehavior.AllowGet);
            }

            return null;
        }

        /// <summary>
        /// Loads the current rejected senders for the list and shows them in the edit view.
        /// </summary>
        public ActionResult DynamicDistributionListRejectedSenders(int distributionListId)
        {
            var model = _exchangeDynamicDistributionListServiceClient
                        .DynamicDistributionListRejectedSender(distributionListId);

            return View("EditExchangeDynamicDistributionListRejectedSendersView", model);
        }

        [HttpPost]
        public ActionResult DynamicDistributionListRejectedSenders(ExchangeDistributionListRejectedSenderModel distributionListRejectedSender)
        {
            // Same pattern as accepted senders, using the rejected-sender save call.
            if (ModelState.IsValid)
            {
                var status = _exchangeDynamicDistributionListServiceClient
                            .SaveDynamicDistributionListRejectedSender(distributionListRejectedSender);

                if (status.StatusCode == ResultStatusCode.Success)
                {
                    Session[HCSessionKeys.IsSaveSuccessful] = true;
                }

                return Json(new
                {
                    isSaveSuccessful = status.StatusCode == ResultStatusCode.Success
                }, JsonRequestBehavior.AllowGet);
            }

            return null;
        }

        /// <summary>
        /// Send-as permissions reuse the send-on-behalf model type, both for display and for the
        /// save below.
        /// </summary>
        public ActionResult DynamicDlSendAsPermission(int distributionListId)
        {
            var distributionListModel = _exchangeDynamicDistributionListServiceClient.DynamicDistributionListSendAsPermission(distributionListId);

            return View("EditExchangeDynamicDistributionListSendAsView", distributionListModel);
        }

        [HttpPost]
        public ActionResult SaveDynamicDistributionListSendAsPermission(ExchangeDistributionListSendOnBehalfModel distributionListRecipients)
        {
            // Besides model validity, the save runs only when the recipients string is not exactly
            // empty; a null value is not stopped by this comparison.
            if (ModelState.IsValid && distributionListRecipients.SendOnBehalfRecipients != string.Empty)
            {
                var status =
                    _exchangeDynamicDistributionListServiceClient.SaveDynamicDistributionListChangeSendAsMembers(distributionListRecipients);

                if (status.StatusCode == ResultStatusCode.Success)
                {
                    Session[HCSessionKeys.IsSaveSuccessful] = true;
                }

                return Json(new
                {
                    isSaveSuccessful = status.StatusCode == ResultStatusCode.Success
                }, JsonRequestBehavior.AllowGet);
            }

            return null;
        }

        #endregion

        #endregion

        #region Browse View

        #region Dynamic Distribution List Member Actions

        /// <summary>
        /// The route id is taken as the organization id. The caller's form, container and return
        /// property are copied onto the model after loading, so the browse view knows where to put
        /// the chosen administrator.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetDynamicDistributionListAdministrators(int id, string formId, string containerId, string returnProperty)
        {
            int organizationId = id;

            ExchangeDistributionListAdminModel distributionListAdministrator = _exchangeDynamicDistributionListServiceClient.GetDynamicDistributionListAdministrator(organizationId);
            distributionListAdministrator.FormId = formId;
            distributionListAdministrator.ContainerId = containerId;
            distributionListAdministrator.ReturnProperty = returnProperty;

            return View("BrowseExchangeDynamicDistributionListAdministratorView", distributionListAdministrator);
        }

        [HttpPost]
        public ActionResult EditDynamicDistributionListAdministrator(ExchangeDistributionListAdminModel model)
        {
            return null;
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetDynamicDistributionListAdministrator(int organizationId)
        {
            // Renders the administrator partial with no model.
            return PartialView("_GetDynamicDistributionListAdministratorView", null);
        }

        #endregion

        #endregion

    }
}
