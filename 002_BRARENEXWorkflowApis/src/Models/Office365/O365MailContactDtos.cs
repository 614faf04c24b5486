/*
 * Shapes for Office 365 mail contacts and for the general and advanced settings of Exchange mail
 * contacts. Each settings DTO can be built from an ExchangeMailContactDto through its mapping
 * constructor, which copies only some fields and leaves the rest at their defaults. Both settings
 * DTOs carry an AuthorizedUser and a second StatusDto that serializers honouring IgnoreDataMember
 * or JsonIgnore never see. Both also expose a ContactId alias over MailContactId.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365MailContactDto : StatusDto
    {
        public int MailContactId { get; set; }
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
        /// <summary>
        /// DisplayName and ExternalEmailAddress are required; first and last names are optional.
        /// </summary>
        [Required]
        public string DisplayName { get; set; }
        [Required]
        public string ExternalEmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class O365MailContactsDto : StatusDto
    {
        public List<O365MailContactDto> MailContacts { get; set; }
        public int TotalRecords { get; set; }
    }

    public class O365MailContactSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailContactGeneralPropertiesDto : StatusDto
    {
        public int MailContactId { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string Initials { get; set; }
        public string Office { get; set; }
        public string Telephone { get; set; }
        public string EmailId { get; set; }
        public string WebPage { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public bool? IsHideFromAddressBook { get; set; }

        /// <summary>
        /// Declaring the mapping constructor removes the implicit parameterless one. This empty
        /// constructor keeps new ExchangeMailContactGeneralPropertiesDto() working, along with
        /// serializers that need a parameterless constructor.
        /// </summary>
        public ExchangeMailContactGeneralPropertiesDto()
        {
        }

        /// <summary>The general settings of an Exchange mail contact.</summary>
        public ExchangeMailContactGeneralPropertiesDto(ExchangeMailContactDto contact, int contactId)
        {
            // The id comes from contactId, not from the contact, and ExternalEmailAddress lands in
            // EmailId. Company, Office, Telephone, WebPage, Description, Notes and
            // IsHideFromAddressBook stay null.
            MailContactId = contactId;
            DisplayName = contact.DisplayName;
            FirstName = contact.FirstName;
            LastName = contact.LastName;
            Initials = contact.Initials;
            EmailId = contact.ExternalEmailAddress;
        }

        /// <summary>MailContactId under the name the Exchange mail-contact transaction reads.</summary>
        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public int ContactId { get => MailContactId; set => MailContactId = value; }
        /// <summary>
        /// Initialized to a new AuthorizedUserDto so it is not null by default; it and StatusDto
        /// are kept out of both serializations.
        /// </summary>
        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public AuthorizedUserDto AuthorizedUser { get; set; } = new AuthorizedUserDto();
        /// <summary>
        /// A StatusDto held as a property, named after its type, alongside the status members this
        /// class inherits.
        /// </summary>
        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public StatusDto StatusDto { get; set; }
    }

    public class ExchangeMailContactAdvancedPropertiesDto : StatusDto
    {
        public int MailContactId { get; set; }
        public bool HideFromAddressList { get; set; }
        public bool RequireSenderAuthentication { get; set; }
        public int? Archive { get; set; }
        public int MailContactSecurityGroupId { get; set; }
        public int? ExternalEmailAddressToUse { get; set; }
        public int? ExternalEmailCaption { get; set; }
        public int? RetentionPolicyId { get; set; }
        public int? IsTaggedPlanId { get; set; }
        public int? NonMimeCharacters { get; set; }
        public int? TnefRESendersTimeZone { get; set; }
        public int? IsPurportedSendersDomain { get; set; }
        public int? Hc_Exg_AlreadyTaggedPlanCheck { get; set; }
        public int? Is_MailContact_Confidentiality_Enable { get; set; }
        public int? IsDonotForward { get; set; }

        /// <summary>
        /// Empty constructor kept for the same reason as in the general properties type.
        /// </summary>
        public ExchangeMailContactAdvancedPropertiesDto()
        {
        }

        /// <summary>The advanced settings of an Exchange mail contact.</summary>
        public ExchangeMailContactAdvancedPropertiesDto(ExchangeMailContactDto contact)
        {
            // Here the id is taken from contact.Id, IsExtEmailReq maps to
            // ExternalEmailAddressToUse, and IsExternalSenders maps to ExternalEmailCaption.
            // HideFromAddressList and RequireSenderAuthentication stay false. The tag, MIME, TNEF,
            // domain and confidentiality values stay null.
            MailContactId = contact.Id;
            Archive = contact.Archive;
            MailContactSecurityGroupId = contact.MailContactSecurityGroupId;
            ExternalEmailAddressToUse = contact.IsExtEmailReq;
            ExternalEmailCaption = contact.IsExternalSenders;
            RetentionPolicyId = contact.RetentionPolicyId;
            IsDonotForward = contact.IsDonotForward;
        }

        /// <summary>MailContactId under the name the Exchange mail-contact transaction reads.</summary>
        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public int ContactId { get => MailContactId; set => MailContactId = value; }
        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public AuthorizedUserDto AuthorizedUser { get; set; } = new AuthorizedUserDto();
        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public StatusDto StatusDto { get; set; }
    }
}
