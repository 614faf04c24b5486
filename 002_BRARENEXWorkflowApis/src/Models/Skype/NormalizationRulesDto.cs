/*
 * Describes one normalization rule in a named dial plan, matching numbers by Pattern and rewriting
 * them by Translation.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class NormalizationRulesDto : StatusDto
    {
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings for each marked name.
        /// </summary>
        [Required]
        public string DialPlanName { get; set; }
        [Required]
        public string NormalizationRuleName { get; set; }
        public string Description { get; set; }
        [Required]
        public string Pattern { get; set; }
        [Required]
        public string Translation { get; set; }
        public bool IsInternalExtension { get; set; }
    }
}
