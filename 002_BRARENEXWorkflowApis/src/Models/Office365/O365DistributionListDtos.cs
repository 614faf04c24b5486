/*
 * Shapes for recipient e-mail addresses and Office 365 distribution lists, spread across two
 * namespaces. The address commands keep one stored value behind two property names. The JSON names
 * (RecipientId, email, isPrimaryEmailAddress) are what serialize. JsonIgnore alias properties
 * expose the same values under other names, so setting either name changes both.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    /// <summary>The recipients of a list (its members or administrators).</summary>
    public class ExchangeRecipients : List<ExchangeRecipientDto>
    {
    }

    public class RecipientEmailAddressesDto : StatusDto
    {
        /// <summary>
        /// Hidden from both data-contract and Newtonsoft serialization, so with those serializers
        /// ExchangeOrgKey never appears in a response and cannot be set from a request.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public string ExchangeOrgKey { get; set; }
        public string PrimaryEmailAddress { get; set; }
        public List<string> EmailAddresses { get; set; }
    }

    public class AddRecipientEmailAddressDto
    {
        public int RecipientId { get; set; }
        public int Office365PublicFolderId { get; set; }
        [Required]
        public string email { get; set; }
        /// <summary>The recipient under the name the mail-contact routes read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ContactId { get => RecipientId; set => RecipientId = value; }
        /// <summary>
        /// The alias properties carry JsonIgnore, so Newtonsoft does not bind body keys named
        /// ContactId, EmailAddress or IsPrimary. Only RecipientId, email and isPrimaryEmailAddress
        /// carry those values.
        /// </summary>
        public bool isPrimaryEmailAddress { get; set; }
        /// <summary>email and isPrimaryEmailAddress under the names the public-folder routes read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string EmailAddress { get => email; set => email = value; }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsPrimary { get => isPrimaryEmailAddress; set => isPrimaryEmailAddress = value; }
        /// <summary>Whether the address is at the organization's default domain.</summary>
        public bool DefaultDomainInput { get; set; }
    }

    public class DeleteRecipientEmailAddressDto
    {
        public int RecipientId { get; set; }
        public int Office365PublicFolderId { get; set; }
        [Required]
        public string email { get; set; }
        /// <summary>The recipient under the name the mail-contact routes read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ContactId { get => RecipientId; set => RecipientId = value; }
        [Newtonsoft.Json.JsonIgnore]
        public string EmailAddress { get => email; set => email = value; }
        /// <summary>
        /// Unlike the add command, there is no primary flag here; removal names only the recipient
        /// or folder and the address.
        /// </summary>
        public bool DefaultDomainInput { get; set; }
    }

    /// <summary>
    /// Unlike the add and delete commands, it has no Office365PublicFolderId, so it names a
    /// recipient by RecipientId alone.
    /// </summary>
    public class SetRecipientPrimaryEmailAddressDto
    {
        public int RecipientId { get; set; }
        [Required]
        public string email { get; set; }
        /// <summary>The recipient under the name the mail-contact routes read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ContactId { get => RecipientId; set => RecipientId = value; }
        [Newtonsoft.Json.JsonIgnore]
        public string EmailAddress { get => email; set => email = value; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365DistributionListSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }

    /// <summary>
    /// O365DistributionListsDto and O365DistributionListsListDto hold the same list-and-count pair.
    /// Only the first is a StatusDto, and neither ties the count to the list length.
    /// </summary>
    public class O365DistributionListsDto : StatusDto
    {
        public List<O365DistributionListDto> O365DistributionLists { get; set; }
        public int O365DistributionListsCount { get; set; }
    }

    public class O365DistributionListsListDto
    {
        public List<O365DistributionListDto> DistributionLists { get; set; }
        public int DistributionListsCount { get; set; }
    }

    public class UpdateO365DLAdminDto
    {
        public int DistributionListId { get; set; }
        /// <summary>
        /// ListAdmin is required, so an empty or missing admin fails validation.
        /// </summary>
        [Required]
        public string ListAdmin { get; set; }
    }

    public class O365DistributionListMembersDto : StatusDto
    {
        public int DistributionListId { get; set; }
        public IList<ExchangeRecipientDto> Members { get; set; }
        /// <summary>
        /// MembersCount is stored apart from Members and may differ from Members.Count.
        /// </summary>
        public int MembersCount { get; set; }
    }

    public class O365DistributionListAdvancePropertiesDto : StatusDto
    {
        public int DistributionListId { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// InComingMessageSizeLimit is a plain int, so an unset limit reads as 0.
        /// </summary>
        public bool IsAllSenderAuthenticated { get; set; }
        public bool HideFromAddressList { get; set; }
        public int InComingMessageSizeLimit { get; set; }
    }
}
