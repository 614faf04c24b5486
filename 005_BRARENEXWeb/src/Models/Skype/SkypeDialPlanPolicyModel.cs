/*
 * Form and list models for Skype dial plans and their normalization rules.
 * SkypeDialPlanPolicyModel stores its name once, with PolicyName and ActionType reading and
 * writing Name, while DisplayName, SimpleName and the other fields hold their own values. A dial
 * plan carries its rules as a list of NormalizationRulesModel, and NormalizationRulesListModel
 * wraps such a list on its own.
 */
using System.Collections.Generic;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeDialPlanPolicyModel : TemplateModel
    {
        public int ServerRoleId { get; set; }

        [LocalizedRequired("manage-sdpp", "name-req")]
        public string Name { get; set; }
        /// <summary>The name under the names the dial-plan pages read and the API lists it (ActionType); DisplayName as the form shows it.</summary>
        public string PolicyName { get => Name; set => Name = value; }
        public string ActionType { get => Name; set => Name = value; }
        /// <summary>
        /// DisplayName is stored apart from Name, so setting either one leaves the other unchanged.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// SimpleName is required like Name, under the same localization group but with its own
        /// message key.
        /// </summary>
        [LocalizedRequired("manage-sdpp", "simpleName-req")]
        public string SimpleName { get; set; }

        public string Description { get; set; }

        public string DialinConferencingRegion { get; set; }

        public string ExternalAccessPrefix { get; set; }

        public List<NormalizationRulesModel> NormalizationRules;
    }

    public class SkypeDialPlanPolicyListModel : PaginationModel
    {
        public List<SkypeDialPlanPolicyModel> DialPlanPolicy;
        public int TotalRecords { get; set; }

        public int ServerRoleId { get; set; }
    }

    public class NormalizationRulesModel
    {
        public string DialPlanName { get; set; }

        public string NormalizationRuleName { get; set; }

        public string Description { get; set; }

        public string Pattern { get; set; }

        public string Translation { get; set; }

        public bool IsInternalExtension { get; set; }

    }

    public class NormalizationRulesListModel
    {
        public List<NormalizationRulesModel> NormalizationRules;
    }
}
