/*
 * Handles the web pages and AJAX actions for listing, adding, editing, deleting and enabling or
 * disabling Exchange transport rules of an organization. Every data operation goes through one
 * transport-rule service client, taken from the base controller when the controller is built. Page
 * actions return views with a layout chosen by attribute. The post, delete and toggle actions
 * instead return UpdatePanelView results that report success, an error toast or model-state
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Helpers;
using ExchangeTransRuleDetailsModel = BRARENEX.Web.Models.Exchange.ExchangeTransportRuleModel;

namespace BRARENEX.Web.Controllers
{
    public class ExchangeTransportRuleController : BaseController
    {
        /// <summary>
        /// Set once in the constructor and shared by every action; it is the only path to stored
        /// rules.
        /// </summary>
        private readonly ExchangeTransportRuleServiceClient _exchTransRuleClient;

        /// <summary>
        /// Intializes client object
        /// </summary>
        public ExchangeTransportRuleController()
        {
             _exchTransRuleClient = base.HcClients.ExchangeTransportRuleServiceClient;
        }

        /// <summary>
        /// Only users with the GetAllExchangeTransportRule right reach this list page, and the
        /// Alert action applies otherwise; the page starts from an empty search model.
        /// </summary>
        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.List)]
        [ValidateRights("ExchangeTransportRule-GetAllExchangeTransportRule", PermissionActions.Alert)]
        public ActionResult Index(int organizationId)
        {
            return View(new ExchangeTransRuleSearchModel());
        }

        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Detail)]
        public ActionResult AddTransportRule(int organizationId,int transportRuleId = 0)
        {
            // A positive id loads the existing rule for editing, while zero (the default) gives a
            // blank model for adding.
            ExchangeTransportRuleModel ruleDetails = transportRuleId > 0 ? _exchTransRuleClient.GetRuleByRuleId(transportRuleId) : new ExchangeTransportRuleModel();
            DynamicMenuHelper dynamicContextMenuHelper = new DynamicMenuHelper { CurrentFeatureName = PermissionConstants.BrowseUnits };
            // Adds a fixed "Add" context-menu entry at position 0, pointing back to the previous
            // page's URL.
            dynamicContextMenuHelper.AddNonDynamicContextMenu(0, "Add", dynamicContextMenuHelper.GetBackUrl());
            ContextMenu = new ContextMenuBuilder().RenderContextMenu(dynamicContextMenuHelper);

            return View(ruleDetails);
        }

        [HttpPost]
        public ActionResult AddTransportRule(ExchangeTransportRuleModel transRuleDetails)
        {
            // Rows still showing the placeholder text are removed before ModelState is checked, so
            // unchosen dropdown rows are neither validated nor saved.
            transRuleDetails.Conditions = transRuleDetails.Conditions.Where(rule => rule.ConditionName != "No Condition Selected").ToList();
            transRuleDetails.Actions = transRuleDetails.Actions.Where(rule => rule.ActionName != "No Action Selected").ToList();

            if (ModelState.IsValid)
            {
                // Placeholder dependency types are removed only once the model is valid, just
                // before saving.
                transRuleDetails.Conditions.ForEach(condition => condition.Dependencies = condition.Dependencies.Where(c => c.DependencyType != "No Dependency Type Selected").ToList());

                // A result greater than zero counts as success; zero or less shows the error
                // toast.
                if (_exchTransRuleClient.AddEditExchTransRule(transRuleDetails) > 0)
                    return new UpdatePanelView("Transport Rule (" + transRuleDetails.TransportRuleName + ")", true).Succeeded();
                else
                    return new UpdatePanelView(ControllerConstants.Exchange).ShowErrorToast();
            }
            else
            {
                return new UpdatePanelView(ControllerConstants.Exchange).FillResultFromModel(ModelState);
            }
        }

        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Browse)]
        public ActionResult GetUsersList(int id, string formId, string searchFlag)
        {
            UserMailboxRecipientsModel objectRecipientsModel = new UserMailboxRecipientsModel()
            {
                SearchFlag = searchFlag,
                OrganizationId = id
            };

            return View(objectRecipientsModel);
        }


        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.List)]
        public ActionResult ListObjects(UserMailboxRecipientsModel objectRecipientsModel)
        {
            // A non-empty ResultJson is passed straight back as the panel result; otherwise the
            // grid edit action is opened with the model.
            if (!String.IsNullOrEmpty(objectRecipientsModel.ResultJson))
            {
                return new UpdatePanelView(PermissionConstants.BrowseUsers).FillResultFromModel(objectRecipientsModel.ResultJson);
            }
            return new UpdatePanelView("exchange", objectRecipientsModel, "ajaxContent").GotoGridEditAction();
        }

        public PartialViewResult ListExchangeTransportRules(ExchangeTransRuleSearchModel transRuleDetails)
        {
            // The search model's filters are applied by the service, and the matching rules are
            // wrapped in the list model for the partial view.
            List<ExchangeTransRuleDetailsModel> transRuleList = _exchTransRuleClient.GetFilteredList(transRuleDetails);

            ExchangeTransportRulesListModel ruleDetails = new ExchangeTransportRulesListModel();
            ruleDetails.ExchangeTransportRules = transRuleList;

            return PartialView(ruleDetails);
        }

        public ActionResult DeleteExchangeTransportRule(int transportRuleId)
        {
            // A non-positive id shows the error toast without calling the service.
            if (transportRuleId > 0)
            {
                _exchTransRuleClient.DeleteExchTransRule(transportRuleId);
                return new UpdatePanelView("Transport Rule").Succeeded();
            }
            else
                return new UpdatePanelView(ControllerConstants.Exchange).ShowErrorToast();
        }

        public ActionResult EnableDisableMailFlowRule(int transportRuleId,bool isDisabled)
        {
            if (transportRuleId > 0)
            {
                _exchTransRuleClient.EnableDisableMailFlowRules(transportRuleId, isDisabled);
                // The message word follows the new state, so isDisabled true reports "disabled"
                // and false reports "enabled".
                return new UpdatePanelView("Transport Rule").Succeeded(isDisabled ? "disabled" : "enabled");
            }
            else
                return new UpdatePanelView(ControllerConstants.Exchange).ShowErrorToast();
        }

    }
}
