/*
 * Request model for a dynamic list: a recipient name, an optional mail domain, and required nested
 * rules and advanced-property objects, each checked by data-annotation validation.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeDynamicListDto : ExchangeDynamicListBaseDto
    {
        /// <summary>
        /// Validation rejects a null, empty or whitespace-only name.
        /// </summary>
        [Required]
        public string RecipientName { get; set; }
        public string MailDomainName { get; set; }
        [Required]
        public ExchangeDynamicListRulesDto Rules { get; set; }
        [Required]
        public ExchangeDynamicListAdvPropDto AdvProp { get; set; }
		[IgnoreDataMember]
		public int ApiUserId { get; set; }
		[IgnoreDataMember]
		public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }
    }
}
