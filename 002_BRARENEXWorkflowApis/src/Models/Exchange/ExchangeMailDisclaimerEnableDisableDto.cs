/*
 * Asks to switch one organization's mail disclaimer on or off. ApiUserId is kept out of
 * data-contract serialization.
 */
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailDisclaimerEnableDisableDto : StatusDto
    {
        public bool Enabled { get; set; }

        public int OrganizationId { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
