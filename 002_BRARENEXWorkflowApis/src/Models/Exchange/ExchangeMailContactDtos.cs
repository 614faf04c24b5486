using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// A mail contact of an Exchange organization: the request of the add route and the contact as the
    /// routes answer it (its row's columns under the names the controller reads).
    /// </summary>
    public class ExchangeMailContactDto : StatusDto
    {
        public int Id { get; set; }
        /// <summary>Id under the name the web pages read.</summary>
        public int MailContactId { get => Id; set => Id = value; }
        [Required, NonZero]
        public int? OrganizationId { get; set; }
        /// <summary>The contact's alias.</summary>
        [Required]
        public string ContactName { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Initials { get; set; }
        /// <summary>The outside address mail to the contact goes to; one that is not an address is refused.</summary>
        [EmailAddress]
        public string ExternalEmailAddress { get; set; }
        /// <summary>The contact's address in the organization.</summary>
        public string PrimaryAddress { get; set; }
        public List<Transactions.ExchangeTransactions.ContactEmailAddress> EmailAddresses { get; set; } = new List<Transactions.ExchangeTransactions.ContactEmailAddress>();
        public string FailedServers { get; set; }
        public string ConfirmationUid { get; set; }
        public bool IsDisabled { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int ModifiedBy { get; set; }
        public int MailContactSecurityGroupId { get; set; }
        public int? RetentionPolicyId { get; set; }
        public int? IsExtEmailReq { get; set; }
        public int? IsExternalSenders { get; set; }
        public int? IsDonotForward { get; set; }
        public int? Is_MailContact_Confidentiality_Enable { get; set; }
        public int? Hc_Exg_AlreadyTaggedPlanCheck { get; set; }
        public int? Archive { get; set; }
        public int? NonMimeChars { get; set; }
        public int? UseTnef { get; set; }
        public int? IsPurportedSendersDomain { get; set; }
        /// <summary>1 once the contact is deleted (the panel deletes its row, so never here).</summary>
        public int IsMailContactDelete { get; set; }
        public int HCO_Temp_Mig_Org_Id { get; set; }
        /// <summary>The address kept beside the primary one (the external address).</summary>
        public string SecPrimaryAddress { get => ExternalEmailAddress; set => ExternalEmailAddress = value; }
        /// <summary>The domain of the contact's address and the organization's first mail domain.</summary>
        public string SmtpDomain { get; set; }
        public string Domain { get; set; }
        public int TierTypeId { get; set; }

        [JsonIgnore, IgnoreDataMember]
        public string ExchangeOrgKey { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public int SelectedServerId { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public AuthorizedUserDto AuthorizedUser { get; set; } = new AuthorizedUserDto();
        [JsonIgnore, IgnoreDataMember]
        public string TempUserAuthenticationCode { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public int Action { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public string DistinguishedName { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public int LdapKey { get => Id; set => Id = value; }
        [JsonIgnore, IgnoreDataMember]
        public string OUKey { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public string PrimarySmtpAddress { get => PrimaryAddress; set => PrimaryAddress = value; }
        [JsonIgnore, IgnoreDataMember]
        public byte[] TumbNailPhoto { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public bool IsFetchInformationComplete { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public Transactions.ExchangeTransactions.ExchangeResults ExchangeResult { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public string OperationType { get; set; }
    }

    /// <summary>The user a request is made for, as the mail-contact transaction checks it.</summary>
    public class AuthorizedUserDto
    {
        public int Id { get; set; }
        public int UserId { get => Id; set => Id = value; }
        public string EmailAddress { get; set; }
        public int UserType { get; set; }
    }

    /// <summary>A page of an organization's mail contacts.</summary>
    public class ExchangeMailContactsDto : StatusDto
    {
        public ExchangeMailContactsDto()
        {
        }

        public ExchangeMailContactsDto(List<ExchangeMailContactDto> contacts, int totalCount, int pageNumber, int pageSize)
        {
            MailContacts = contacts;
            TotalCount = totalCount;
            PageNumber = pageNumber;
            PageSize = pageSize;
        }

        public List<ExchangeMailContactDto> MailContacts { get; set; } = new List<ExchangeMailContactDto>();
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    /// <summary>The list route's query: an organization, name patterns and a page.</summary>
    public class ExchangeMailContactSearchDto
    {
        public int OrganizationId { get; set; }
        public string ContactName { get; set; }
        public string DisplayName { get; set; }
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 50;

        [JsonIgnore, IgnoreDataMember]
        public string ExchangeOrgKey { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public int SelectedServerId { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public string EmailAddress { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public int SearchedBy { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public string TempUserAuthenticationCode { get; set; }
    }
}
