/*
 * Adds advanced settings to the list info type: an int size limit, a send-size string and eight
 * boolean flags; two members are kept out of data-contract serialization.
 */
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeDynamicListAdvPropDto :ExchangeDynamicListInfoDto
    {
        public int InComingMessageSizeLimit { get; set; }
        public string MaxSendSize { get; set; }
        /// <summary>
        /// The eight flags start true under the constructor, so an omitted flag reads as on, not
        /// off.
        /// </summary>
        public bool ReportToManagerEnabled { get; set; } = true;
        public bool ReportToOriginatorEnabled { get; set; } = true;
        public bool RequireSenderAuthenticationEnabled { get; set; } = true;
        public bool SendOofMessageToOriginatorEnabled { get; set; } = true;
        public bool ModerationEnabled { get; set; } = true;
        public bool EmailAddressPolicyEnabled { get; set; } = true;
        public bool HiddenFromAddressListsEnabled { get; set; } = true;
        public bool NoDeliveryReport { get; set; } = true;

		[IgnoreDataMember]
		public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }

		[IgnoreDataMember]
		public int ApiUserId { get; set; }
    }
}
