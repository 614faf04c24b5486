/*
 * Request payload for switching a blocked-domain setting on or off for an organization. OwnerId
 * and ApiUserId are skipped by data-contract serialization.
 */
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeBlockedDomainEnableDisableDto : StatusDto
    {
        public bool Enabled { get; set; }

        public int OrganizationId { get; set; }

        [IgnoreDataMember]
        public int OwnerId { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
