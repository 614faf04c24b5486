/*
 * Form models for a dynamic distribution list, each built on the shared list-info model. One holds
 * rule filter values and recipient-type switches, one names a single rule to remove, and one holds
 * delivery and report settings. Every string property starts empty and every bool starts true, so
 * a model whose fields were not set reads as empty text or enabled switches.
 */
namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>
    /// Holds the rule filter strings and recipient-type switches. The rule strings cover the
    /// recipient container, state or province, company, department and fifteen custom attributes.
    /// </summary>
    public class ExchangeDynamicListRulesModel : ExchangeDynamicDistributionListInfoModel
    {
        public string RuleRecipientContainer { get; set; } = "";
        public string RuleStateOrProvince { get; set; } = "";
        public string RuleCompany { get; set; } = "";
        public string RuleDepartment { get; set; } = "";
        public string RuleCustomAttribute1 { get; set; } = "";
        public string RuleCustomAttribute2 { get; set; } = "";
        public string RuleCustomAttribute3 { get; set; } = "";
        public string RuleCustomAttribute4 { get; set; } = "";
        public string RuleCustomAttribute5 { get; set; } = "";
        public string RuleCustomAttribute6 { get; set; } = "";
        public string RuleCustomAttribute7 { get; set; } = "";
        public string RuleCustomAttribute8 { get; set; } = "";
        public string RuleCustomAttribute9 { get; set; } = "";
        public string RuleCustomAttribute10 { get; set; } = "";
        public string RuleCustomAttribute11 { get; set; } = "";
        public string RuleCustomAttribute12 { get; set; } = "";
        public string RuleCustomAttribute13 { get; set; } = "";
        public string RuleCustomAttribute14 { get; set; } = "";
        public string RuleCustomAttribute15 { get; set; } = "";

        /// <summary>
        /// All six recipient-type switches start true, so a freshly built model has every type
        /// enabled until the form clears one.
        /// </summary>
        public bool IsAllRecipients { get; set; } = true;
        public bool IncludeUsersWithExgMailboxes { get; set; } = true;
        public bool IncludeUserWithExternalMailboxes { get; set; } = true;
        public bool IncludeResourceMailboxes { get; set; } = true;
        public bool IncludeMailContactWithExternalEmailAddresses { get; set; } = true;
        public bool IncludeMailEnabledGroups { get; set; } = true;

        /// <summary>The list the rules form posts for (its Id).</summary>
        public int DistributionListId { get => Id; set => Id = value; }

        /// <summary>
        /// Has no initializer, so it holds the default value of its type until it is set.
        /// </summary>
        public Option.DistributionListMember ExchangeDeliveryMemberSelection { get; set; }

        /// <summary>The rules form's own entry, beside the list's rules that it shows.</summary>
        public ExchangeDynamicListRulesModel ExchangeOperationModel { get; set; }
    }

    /// <summary>
    /// Beyond the inherited list fields, this model carries only the name of the rule to remove.
    /// </summary>
    public class ExchangeDynamicListRuleRemoveModel : ExchangeDynamicDistributionListInfoModel
    {
        public string RuleName { get; set; } = "";
    }

    public class ExchangeDynamicListAdvPropModel : ExchangeDynamicDistributionListInfoModel
    {
        /// <summary>
        /// The size limit starts at 0 and the three report strings start empty.
        /// </summary>
        public int InComingMessageSizeLimit { get; set; } = 0;
        public string ReportToManager { get; set; } = "";
        public string ReportToOriginator { get; set; } = "";
        public string NoReport { get; set; } = "";

        /// <summary>
        /// All ten switches from here down start true, so an unset model has moderation,
        /// address-list hiding and the other options switched on.
        /// </summary>
        public bool ReportToManagerEnabled { get; set; } = true;
        public bool ReportToOriginatorEnabled { get; set; } = true;
        public bool RequireSenderAuthenticationEnabled { get; set; } = true;
        public bool SendOofMessageToOriginatorEnabled { get; set; } = true;
        public bool ModerationEnabled { get; set; } = true;
        public bool EmailAddressPolicyEnabled { get; set; } = true;
        public bool HiddenFromAddressListsEnabled { get; set; } = true;
        public bool ADSyncUser { get; set; } = true;
        public bool NoDeliveryReportEnabled { get; set; } = true;
        public bool NoDeliveryReport { get; set; } = true;
    }
}
