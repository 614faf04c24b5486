/*
 * Models Exchange mail domains: the full record, a list of records with a total, a search, an
 * update, and an Office 365 variant that carries a verification record. Model validation requires
 * only DomainName, on both record types.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailDomainDto : StatusDto
    {
        public int MailDomainId { get; set; }
        [Required]
        public string DomainName { get; set; }
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>Authoritative or relay.</summary>
        public string DomainType { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVerified { get; set; }
        /// <summary>
        /// DomainStatus is a bare int kept beside the separate IsEnabled and IsVerified flags.
        /// </summary>
        public int DomainStatus { get; set; }
    }

    public class ExchangeMailDomainsDto : StatusDto
    {
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public IList<ExchangeMailDomainDto> MailDomains { get; set; }
        public int TotalRecords { get; set; }
    }

    public class ExchangeMailDomainSearchDto
    {
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
        public string SearchTerm { get; set; }
    }

    /// <summary>
    /// Carries no DomainName, so an update changes only DomainType and IsEnabled of the domain
    /// picked by MailDomainId.
    /// </summary>
    public class UpdateMailDomainDto
    {
        public int MailDomainId { get; set; }
        public string DomainType { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class Office365MailDomainDto : StatusDto
    {
        public int MailDomainId { get; set; }
        [Required]
        public string DomainName { get; set; }
        public int OrganizationId { get; set; }
        public bool IsVerified { get; set; }
        /// <summary>The TXT record that proves the domain is the organization's.</summary>
        public string VerificationRecord { get; set; }
    }
}
