/*
 * Request and response shapes for mail domains and their mailboxes, aliases, distribution lists
 * and mail-server settings. Search types derive from PaginationDto and result types from
 * StatusDto. List results pair a collection with a separate TotalRecords value, and nothing here
 * computes that value from the list. Validation lives in data-annotation attributes. Some ids and
 * ApiUserId are marked IgnoreDataMember, so a serializer that honours that attribute neither reads
 * nor writes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.MailDomain
{
    // The mail domains job's DTOs, written from MailDomainsController, IMailDomainTransaction and
    // the web front end's MailDomainModel (the same field names).

    public class MailDomainSearchDto : PaginationDto
    {
        public int OwnerId { get; set; }
        public string MailDomainName { get; set; }
        public int WebsiteId { get; set; }
    }

    public class MailDomainDto : StatusDto
    {
        public int MailDomainId { get; set; }
        /// <summary>
        /// RegularExpressionAttribute accepts null and empty strings, so Required is what rejects a
        /// missing name. The pattern needs one or more labels, each followed by a dot. Each label
        /// is 1 to 63 characters, starts and ends with a letter or digit, and has hyphens only
        /// inside. A top-level part of at least two letters comes last. So mail.example.com passes,
        /// while localhost, example.c, -x.com and example.com. fail.
        /// </summary>
        [Required]
        [RegularExpression(@"^([a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?\.)+[a-zA-Z]{2,}$")]
        public string MailDomainName { get; set; }
        /// <summary>The configured mail role (ServerRoleSetting) whose server holds the domain.</summary>
        [NonZero]
        public int ServerRoleId { get; set; }
        public int MailServerId { get; set; }
        public string ServerName { get; set; }
        public string MailServerType { get; set; }
        public string MailServerIp { get; set; }
        /// <summary>When set with DnsServerRoleId, the domain's mail records go into its DNS zone there.</summary>
        public bool AddDns { get; set; }
        public int DnsServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        public int WebsiteId { get; set; }
        public int TotalMailboxes { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// IgnoreDataMember keeps ApiUserId out of bodies handled by serializers that honour it, so
        /// it holds 0 unless code sets it.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class MailDomainsDto : StatusDto
    {
        /// <summary>
        /// TotalRecords is a separate value, so it can differ from MailDomains.Count; the list is
        /// null until assigned.
        /// </summary>
        public IList<MailDomainDto> MailDomains { get; set; }
        public int TotalRecords { get; set; }
    }

    public class ImportMailDomainDto : StatusDto
    {
        [Required]
        public string MailDomainName { get; set; }
        [NonZero]
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class MailDomainDetailsDto : StatusDto
    {
        public string MailDomainName { get; set; }
        public int MailBoxCount { get; set; }
        public int DistributionListCount { get; set; }
    }

    public class SystemMailDomainListDto : StatusDto
    {
        public IList<string> MailDomains { get; set; }
    }

    public class MailBoxSearchDto : PaginationDto
    {
        [IgnoreDataMember]
        public int MailDomainId { get; set; }
        public string MailBoxName { get; set; }
    }

    public class MailBoxDto : StatusDto
    {
        public int MailBoxId { get; set; }
        public int MailDomainId { get; set; }
        public string MailDomainName { get; set; }
        /// <summary>
        /// Required rejects null and empty names, which the pattern alone would accept. The pattern
        /// allows one or more letters, digits, dots, underscores and hyphens, so john.doe_1 passes
        /// while john doe and a@b fail.
        /// </summary>
        [Required]
        [RegularExpression(@"^[a-zA-Z0-9._\-]+$")]
        public string MailBoxName { get; set; }
        [Required]
        public string Password { get; set; }
        public int QuotaMB { get; set; }
        public bool IsAdmin { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>The address that the alias calls add or remove.</summary>
        public string EmailAlias { get; set; }
        /// <summary>
        /// Aliases lists all of the mailbox's alias addresses, apart from the single EmailAlias
        /// that an add or remove call uses.
        /// </summary>
        public IList<string> Aliases { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class MailBoxesDto : StatusDto
    {
        public IList<MailBoxDto> MailBoxes { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>
    /// Carries no validation attributes, unlike MailBoxDto, so an update with a null Password or a
    /// QuotaMB of 0 passes model validation.
    /// </summary>
    public class UpdateMailBoxDto : StatusDto
    {
        public int MailBoxId { get; set; }
        public int MailDomainId { get; set; }
        public string Password { get; set; }
        public int QuotaMB { get; set; }
    }

    public class ServerMailBoxesListDto : StatusDto
    {
        public IList<SystemMailBoxDto> MailBoxes { get; set; }
    }

    public class SystemMailBoxDto : StatusDto
    {
        public string MailBoxName { get; set; }
        public string MailDomainName { get; set; }
        public int QuotaMB { get; set; }
        public IList<string> Aliases { get; set; }
    }

    /// <summary>
    /// Adds nothing to PaginationDto, so alias searches take only what PaginationDto carries.
    /// </summary>
    public class MailboxAliasSearchDto : PaginationDto
    {
    }

    public class MailboxAliasDto : StatusDto
    {
        /// <summary>
        /// EmailAddressAttribute lets null through, so Required is what makes the address
        /// mandatory.
        /// </summary>
        [Required]
        [EmailAddress]
        public string EmailAddress { get; set; }
    }

    public class MailboxAliasesDto : StatusDto
    {
        public IList<string> EmailAddresses { get; set; }
    }

    public class DistributionListDto : StatusDto
    {
        [Required]
        public string DistributionListName { get; set; }
        public string MailDomainName { get; set; }
        public IList<string> Members { get; set; }
    }

    public class DistributionListsDto : StatusDto
    {
        public IList<DistributionListDto> DistributionLists { get; set; }
    }

    public class DistributionListMembersDto : StatusDto
    {
        public string DistributionListName { get; set; }
        public IList<string> Members { get; set; }
    }

    /// <summary>
    /// Not a StatusDto. ServerId is marked IgnoreDataMember, so only MailServerType comes from a
    /// body read by a serializer that honours that attribute.
    /// </summary>
    public class InputMailServerSettingsDto
    {
        [IgnoreDataMember]
        public int ServerId { get; set; }
        public string MailServerType { get; set; }
    }

    public class MailServerSettingsListDto : StatusDto
    {
        public int ServerId { get; set; }
        public string MailServerType { get; set; }
        public int DomainCount { get; set; }
        public int MailBoxCount { get; set; }
    }
}
