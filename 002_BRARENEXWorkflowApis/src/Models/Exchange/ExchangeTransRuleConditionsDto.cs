/*
 * Holds one transport-rule condition as plain settable properties.
 * ExchangeTransRuleConditionsListDto gathers these into a list, and ExchangeTransportRuleDto
 * carries that list.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeTransRuleConditionsDto : StatusDto
    {
        public int TransRuleConditionId { get; set; }
        public string ConditionName { get; set; }
        /// <summary>
        /// An int with no nullable form, so a condition that was never given a parent reads 0.
        /// </summary>
        public int ParentConditionId { get; set; }
        public int DataPickerId { get; set; }
        public string DataPicker { get; set; }
        public string DataPickerSource { get; set; }
        public bool IsException { get; set; }
        public string DataPickerCaption { get; set; }
        public string CmdParam { get; set; }
        public string ExceptionCmdParam { get; set; }
        public string Param { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Sets nothing, so strings start null, ints 0 and IsException false.
        /// </summary>
        public ExchangeTransRuleConditionsDto()
        {
        }
    }
}
