/*
 * Defines three data models for a dynamic distribution list, each extending the shared list-info
 * model so that the list's identifying data travels together with either rule conditions, a rule
 * name, or advanced delivery settings. The rules model pairs recipient filter strings with boolean
 * flags choosing which recipient kinds the rule takes in. The advanced model carries a size limit,
 * report targets and on/off settings. None of these classes holds logic; the only behaviour is the
 * default values given to their properties.
 */
namespace BRARENEX.Web.Models.Office365
{
    /// <summary>
    /// 邮通动态分发规则模型
    /// </summary>
    public class Office365DynamicListRulesModel : Office365DynamicDistributionListInfoModel
    {
        /// <summary>
        /// 收件者容器
        /// </summary>
        public string RuleRecipientContainer { get; set; }
        /// <summary>
        /// 省份
        /// </summary>
        public string RuleStateOrProvince { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string RuleCompany { get; set; }
        /// <summary>
        /// 部门
        /// </summary>
        public string RuleDepartment { get; set; }
        /// <summary>
        /// 单位ID
        /// </summary>
        public string RuleCustomAttribute1 { get; set; }
        /// <summary>
        /// 部门ID
        /// </summary>
        public string RuleCustomAttribute2 { get; set; }
        /// <summary>
        /// 备注1 邮箱级别
        /// </summary>
        public string RuleCustomAttribute3 { get; set; }
        /// <summary>
        /// 备注2
        /// </summary>
        public string RuleCustomAttribute4 { get; set; }
        /// <summary>
        /// 备注3
        /// </summary>
        public string RuleCustomAttribute5 { get; set; }
        /// <summary>
        /// 规则父ID
        /// </summary>
        public string RuleCustomAttribute6 { get; set; }
        /// <summary>
        /// 备注5
        /// </summary>
        public string RuleCustomAttribute7 { get; set; }
        /// <summary>
        /// 备注6
        /// </summary>
        public string RuleCustomAttribute8 { get; set; }
        /// <summary>
        /// 备注7
        /// </summary>
        public string RuleCustomAttribute9 { get; set; }
        /// <summary>
        /// 备注8
        /// </summary>
        public string RuleCustomAttribute10 { get; set; }
        /// <summary>
        /// 备注9
        /// </summary>
        public string RuleCustomAttribute11 { get; set; }
        /// <summary>
        /// 备注10
        /// </summary>
        public string RuleCustomAttribute12 { get; set; }
        /// <summary>
        /// 备注11
        /// </summary>
        public string RuleCustomAttribute13 { get; set; }
        /// <summary>
        /// 备注12
        /// </summary>
        public string RuleCustomAttribute14 { get; set; }
        /// <summary>
        /// 备注13
        /// </summary>
        public string RuleCustomAttribute15 { get; set; }
        /// <summary>
        /// Four of the six recipient-kind flags start true and the last two start false, so a model
        /// built without these values keeps that split.
        /// </summary>
        public bool IsAllRecipients { get; set; } = true;
        public bool IncludeUsersWithExgMailboxes { get; set; } = true;
        public bool IncludeUserWithExternalMailboxes { get; set; } = true;
        public bool IncludeResourceMailboxes { get; set; } = true;
        public bool IncludeMailContactWithExternalEmailAddresses { get; set; }
        public bool IncludeMailEnabledGroups { get; set; }
    }
    /// <summary>
    /// Adds only a rule name to the inherited list data, so a caller can point at one rule of one
    /// list.
    /// </summary>
    public class Office365DynamicListRuleRemoveModel : Office365DynamicDistributionListInfoModel
    {
        public string RuleName { get; set; }
    }
    public class Office365DynamicListAdvPropModel : Office365DynamicDistributionListInfoModel
    {
        /// <summary>
        /// An int property, so it reads 0 when no value is supplied; this class sets no unit or
        /// range for it.
        /// </summary>
        public int InComingMessageSizeLimit { get; set; }
        /// <summary>
        /// The three report strings sit beside the boolean flags below; nothing in this class ties
        /// a string to its matching flag.
        /// </summary>
        public string ReportToManager { get; set; }
        public string ReportToOriginator { get; set; }
        public string NoReport { get; set; }
        /// <summary>
        /// Every boolean in this model starts true, so any flag that is not supplied reads as
        /// enabled.
        /// </summary>
        public bool ReportToManagerEnabled { get; set; } = true;
        public bool ReportToOriginatorEnabled { get; set; } = true;
        public bool RequireSenderAuthenticationEnabled { get; set; } = true;
        public bool SendOofMessageToOriginatorEnabled { get; set; } = true;
        public bool ModerationEnabled { get; set; } = true;
        public bool EmailAddressPolicyEnabled { get; set; } = true;
        public bool HiddenFromAddressListsEnabled { get; set; } = true;
        public bool ADSyncUser { get; set; } = true;

        /// <summary>
        /// Both no-delivery-report properties default to true, independent of each other and of the
        /// NoReport string.
        /// </summary>
        public bool NoDeliveryReportEnabled { get; set; } = true;

        public bool NoDeliveryReport { get; set; } = true;
    }
}
