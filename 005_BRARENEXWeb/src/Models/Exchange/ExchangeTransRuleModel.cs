/*
 * Plain data models for transport rules: a condition type and an action type, each with a list
 * wrapper, plus a search filter and a record that links two condition ids. The condition, action
 * and list types derive from StatusModel, the search filter derives from PaginationModel, and the
 * dependency record derives from nothing. None of the types hold logic. A condition carries its
 * own dependency records, while each list wrapper exposes a bare list.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>
    /// TransportRules conditions model
    /// </summary>
    public class ExchangeTransRuleConditionsModel : StatusModel
    {
        public int TransRuleConditionId { get; set; }
        public string ConditionName { get; set; }
        public int ParentConditionId { get; set; }
        public int DataPickerId { get; set; }
        public string DataPicker { get; set; }
        public string DataPickerSource { get; set; }
        public bool IsException { get; set; }
        public string DataPickerCaption { get; set; }
        public string CmdParam { get; set; }
        /// <summary>
        /// This is a second command parameter alongside CmdParam, and nothing in these models
        /// decides which of the two is used.
        /// </summary>
        public string ExceptionCmdParam { get; set; }
        public string Param { get; set; }
        public string Value { get; set; }
        public bool IsAdded { get; set; }

        /// <summary>The conditions this one depends on.</summary>
        public List<ExchangeTransRuleCondDependencyModel> Dependencies { get; set; } = new List<ExchangeTransRuleCondDependencyModel>();
    }

    public class ExchangeTransRuleConditionsListModel : StatusModel
    {
        /// <summary>
        /// Unlike Dependencies, this list has no initializer, so it stays null until assigned. The
        /// same holds for the other list wrappers.
        /// </summary>
        public List<ExchangeTransRuleConditionsModel> TransportRuleConditions { get; set; }
    }

    public class ExchangeTransRuleActionsModel : StatusModel
    {
        /// <summary>
        /// Action fields mirror the condition fields, except that actions have no IsException flag
        /// and no ExceptionCmdParam.
        /// </summary>
        public int TransRuleActionId { get; set; }
        public string ActionName { get; set; }
        public int ParentActionId { get; set; }
        public int DataPickerId { get; set; }
        public string DataPicker { get; set; }
        public string DataPickerSource { get; set; }
        public string DataPickerCaption { get; set; }
        public string CmdParam { get; set; }
        public string Param { get; set; }
        public string Value { get; set; }
        public bool IsAdded { get; set; }
    }

    public class ExchangeTransRuleActionsListModel : StatusModel
    {
        public List<ExchangeTransRuleActionsModel> TransportRuleActions { get; set; }
    }

    public class ExchangeTransRuleSearchModel : PaginationModel
    {
        public int OrganizationId { get; set; }
        public string TransportRuleName { get; set; }
    }

    public class ExchangeTransRuleCondDependencyModel
    {
        public int TransRulesCondDependenciesId { get; set; }
        public int TransRuleConditionId { get; set; }
        public int DependsOnConditionId { get; set; }

        /// <summary>
        /// This is a free string, and nothing in these models limits its values.
        /// </summary>
        public string DependencyType { get; set; }
    }

    public class ExchangeTransRuleCondDependencyListModel : StatusModel
    {
        public List<ExchangeTransRuleCondDependencyModel> ConditionDependenciesList { get; set; }
    }
}
