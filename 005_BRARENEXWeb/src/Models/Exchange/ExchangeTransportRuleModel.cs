/*
 * Holds one Exchange transport rule as the web layer edits and lists it: its ids, organization,
 * flags, activation and deactivation date and time parts, and its condition, action and exception
 * lists. Conditions and Actions are views onto the nested list models. They create the wrapper and
 * its list on first access, so callers can read or add items without null checks. The rule name is
 * required only when OrganizationId is at least 1.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;
using System;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeTransportRuleModel : TemplateModel
    {
        public ExchangeTransportRuleModel() { }

        private CaptionDelegate T { get; set; }

        public int TransportRuleId { get; set; }

        /// <summary>
        /// RequiredIf applies only when OrganizationId &gt;= 1, so with OrganizationId 0 an empty
        /// name passes this check. The two trailing strings are passed to the attribute unchanged.
        /// </summary>
        [RequiredIf("OrganizationId", Operator.GreaterThanOrEqualTo, 1, "add-TransportRule", "JS1")]
        public string TransportRuleName { get; set; }

        public int OrganizationId { get; set; }

        public string OrganizationName { get; set; }

        public int ServerRoleId { get; set; }

        public bool IsDisabled { get; set; }

        /// <summary>
        /// Nullable, so unlike the int fields above it can hold no value instead of defaulting to
        /// 0.
        /// </summary>
        public int? Priority { get; set; }

        public bool IsSevertyLevel { get; set; }

        public string SevertyLevel { get; set; }

        public string RuleMode { get; set; }

        public bool StopProcessingMoreRules { get; set; }

        public bool DeferMessage { get; set; }

        public string MatchSenderAddressIn { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Date and time of day are kept in separate properties, and nothing in this class combines
        /// them.
        /// </summary>
        public DateTime ActivationDate { get; set; }

        public TimeSpan ActivationTime { get; set; }

        public DateTime DeactivationDate { get; set; }

        public TimeSpan DeactivationTime { get; set; }

        public bool IsActivationSet { get; set; }

        public bool IsDeactivationSet { get; set; }

        /// <summary>
        /// Get-only and never assigned in this class, so neither callers nor model binding can set
        /// it.
        /// </summary>
        public string TransportRuleStatus { get; }

        public ExchangeTransRuleConditionsListModel TransportRuleConditionsList { get; set; }

        public ExchangeTransRuleActionsListModel TransportRuleActionsList { get; set; }

        /// <summary>
        /// Exceptions reuse the conditions list model type, but no wrapper property like Conditions
        /// exists for them.
        /// </summary>
        public ExchangeTransRuleConditionsListModel TransportRuleExceptionsList { get; set; }

        public List<string> ConditionsData { get; set; }

        public List<string> ActionsData { get; set; }

        public List<string> ExceptionsData { get; set; }

        /// <summary>The rule's conditions and actions under the names the rule form posts (those of the lists above).</summary>
        public List<ExchangeTransRuleConditionsModel> Conditions
        {
            // Never returns null: it creates a missing wrapper, then a missing inner list, and
            // stores both. For example, Conditions.Add(x) on a new model leaves x in
            // TransportRuleConditionsList.TransportRuleConditions.
            get { return (TransportRuleConditionsList ?? (TransportRuleConditionsList = new ExchangeTransRuleConditionsListModel())).TransportRuleConditions ?? (TransportRuleConditionsList.TransportRuleConditions = new List<ExchangeTransRuleConditionsModel>()); }
            // Creates the wrapper if needed and stores the value as given. A null value is
            // replaced by a new empty list on the next get.
            set { (TransportRuleConditionsList ?? (TransportRuleConditionsList = new ExchangeTransRuleConditionsListModel())).TransportRuleConditions = value; }
        }

        public List<ExchangeTransRuleActionsModel> Actions
        {
            // Same lazy creation as Conditions, over TransportRuleActionsList.
            get { return (TransportRuleActionsList ?? (TransportRuleActionsList = new ExchangeTransRuleActionsListModel())).TransportRuleActions ?? (TransportRuleActionsList.TransportRuleActions = new List<ExchangeTransRuleActionsModel>()); }
            set { (TransportRuleActionsList ?? (TransportRuleActionsList = new ExchangeTransRuleActionsListModel())).TransportRuleActions = value; }
        }
    }
}
