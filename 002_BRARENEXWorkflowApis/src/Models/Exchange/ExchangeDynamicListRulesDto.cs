/*
 * Holds which recipients a dynamic list takes in: six include flags, a recipient container, three
 * attribute matches and fifteen custom-attribute matches. Each rule field is a string with no
 * default, so it stays null unless set.
 */
namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeDynamicListRulesDto : ExchangeDynamicListInfoDto
    {
        /// <summary>
        /// All six flags begin true under the constructor, so a new instance includes every
        /// recipient kind until a caller clears some.
        /// </summary>
        public bool IsAllRecipients { get; set; } = true;
        public bool IncludeUsersWithExgMailboxes { get; set; } = true;
        public  bool IncludeUserWithExternalMailboxes { get; set; } = true;
        public bool IncludeResourceMailboxes { get; set; } = true;
        public bool IncludeMailContactWithExternalEmailAddresses { get; set; } = true;
        public bool IncludeMailEnabledGroups { get; set; } = true;
        public string RuleRecipientContainer { get; set; }
        public string RuleStateOrProvince { get; set; }
        public string RuleCompany { get; set; }
        public string RuleDepartment { get; set; }
        /// <summary>
        /// Fifteen numbered slots, each null unless set; nothing here links them to one another or
        /// checks their values.
        /// </summary>
        public string RuleCustomAttribute1 { get; set; }
        public string RuleCustomAttribute2 { get; set; }
        public string RuleCustomAttribute3 { get; set; }
        public string RuleCustomAttribute4 { get; set; }
        public string RuleCustomAttribute5 { get; set; }
        public string RuleCustomAttribute6 { get; set; }
        public string RuleCustomAttribute7 { get; set; }
        public string RuleCustomAttribute8 { get; set; }
        public string RuleCustomAttribute9 { get; set; }
        public string RuleCustomAttribute10 { get; set; }
        public string RuleCustomAttribute11 { get; set; }
        public string RuleCustomAttribute12 { get; set; }
        public string RuleCustomAttribute13 { get; set; }
        public string RuleCustomAttribute14 { get; set; }
        public string RuleCustomAttribute15 { get; set; }
    }
}
