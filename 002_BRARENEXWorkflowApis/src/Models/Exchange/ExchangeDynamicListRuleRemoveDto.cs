/*
 * Names one rule to remove, on top of the inherited list info.
 */
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeDynamicListRuleRemoveDto: ExchangeDynamicListInfoDto
    {
        [Required]
        public string RuleName { get; set; }
    }
}
