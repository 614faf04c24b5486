/*
 * Data shapes for SIP domains: one domain record, a list of them with a total count, a search by
 * organization and term, and a delete request that carries the domain id and the calling user's
 * id. The record and the list inherit StatusDto and so carry its status fields too.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class SkypeSipDomainDto : StatusDto
    {
        public int SipDomainId { get; set; }
        public int OrganizationId { get; set; }
        [Required]
        public string SipDomain { get; set; }
        /// <summary>
        /// Read-only alias of SipDomain. JsonIgnore keeps it out of Newtonsoft.Json output, so the
        /// domain is not written twice.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string SipAddress => SipDomain;
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
    }

    public class SkypeSipDomainListDto : StatusDto
    {
        public IList<SkypeSipDomainDto> SipDomains { get; set; }
        public int TotalRecords { get; set; }
    }

    public class SkypeSipDomainSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }

    public class SkypeSipDomainDeleteDto
    {
        public int SipDomainId { get; set; }
        public int ApiUserId { get; set; }
    }
}
