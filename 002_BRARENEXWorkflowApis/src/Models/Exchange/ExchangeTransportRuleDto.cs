/*
 * Describes one transport rule: its identity, priority and mode flags, optional activation and
 * deactivation schedules, and nested lists of conditions and actions. The class only holds values
 * and has no logic.
 */
using System;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeTransportRuleDto : StatusDto
    {
        public int TransportRuleId { get; set; }
        public string TransportRuleName { get; set; }
        /// <summary>
        /// Nullable, unlike ServerRoleId, so an unset organization reads null rather than 0.
        /// </summary>
        public int? OrganizationId { get; set; }
        public int ServerRoleId { get; set; }
        public bool IsDisabled { get; set; }
        /// <summary>The state asked for when enabling or disabling: true enables the rule.</summary>
        public bool RuleState { get; set; }
        public bool IsDefault { get; set; }
        public int Priority { get; set; }
        public bool IsSevertyLevel { get; set; }
        public string SevertyLevel { get; set; }
        public string RuleMode { get; set; }
        public string MatchSenderAddressIn { get; set; }
        public bool StopProcessingMoreRules { get; set; }
        public bool DeferMessage { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// The date and the time of day are kept in separate fields; an unassigned date holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime ActivationDate { get; set; }
        public TimeSpan ActivationTime { get; set; }
        public DateTime DeactivationDate { get; set; }
        public TimeSpan DeactivationTime { get; set; }
        /// <summary>
        /// Each schedule has its own bool flag, held apart from its date and time fields.
        /// </summary>
        public bool IsActivationSet { get; set; }
        public bool IsDeactivationSet { get; set; }
        /// <summary>
        /// Both nested lists stay null until they are assigned.
        /// </summary>
        public ExchangeTransRuleConditionsListDto TransportRuleConditionsList { get; set; }
        public ExchangeTransRuleActionsListDto TransportRuleActionsList { get; set; }

        public ExchangeTransportRuleDto()
        {

        }
    }
}
