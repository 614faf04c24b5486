/*
 * Describes one transport rule action: its name, parent action ID, data picker ID, name, source
 * and caption, and a command parameter, parameter and value. It also carries the status fields
 * inherited from StatusDto.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeTransRuleActionsDto : StatusDto
    {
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
    }
}
