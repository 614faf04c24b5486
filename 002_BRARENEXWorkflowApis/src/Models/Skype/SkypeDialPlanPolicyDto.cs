/*
 * Describes a dial plan for a server role along with its normalization rules, and checks names and
 * numeric strings through DataAnnotations.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class SkypeDialPlanPolicyDto : StatusDto
    {
        /// <summary>
        /// Range rejects 0 and negative values.
        /// </summary>
        [Required]
        [Range(1, int.MaxValue)]
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public List<NormalizationRulesDto> NormalizationRules;
        [Required]
        public string Name { get; set; }
        /// <summary>
        /// Accepts one or more word or space characters: "Main Office" passes, "Main-Office" fails.
        /// Null or empty values are not checked.
        /// </summary>
        [RegularExpression("^[\\w\\s]{1,}$")]
        public string SimpleName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Digits only: "0044" passes, "+44" fails.
        /// </summary>
        [RegularExpression("^[0-9]+$")]
        public string DialinConferencingRegion { get; set; }
        [RegularExpression("^[0-9]+$")]
        public string ExternalAccessPrefix { get; set; }
    }
}
