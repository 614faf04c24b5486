/*
 * Carries Exchange distribution lists between the API routes, the workflow transactions and the
 * Exchange server. One wide record holds everything known about a list, and narrow request and
 * answer shapes cover searching, changing administrators or members, checking membership, bulk
 * creation, provisioning and the RALMEFEN routes. Most answer types inherit StatusDto, so each
 * answer carries its outcome beside its data. Collections that results are appended to start as
 * empty lists, while the collections read from a dynamic list start as null until set. The only
 * logic is the RalmefenExchangeDistributionListDetailsDto constructor, which copies four values
 * out of the wide record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// An Exchange distribution list of an organization: its row (id, organization, address) and what
    /// its Exchange server keeps of it. Members, administrators and sender lists travel as text, the
    /// addresses separated by ';' or '|'.
    /// </summary>
    public class ExchangeDistributionListDto : StatusDto
    {
        /// <summary>
        /// An int defaults to 0, so a list that has no stored row yet reads as id 0.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// DisplayName and Email are the only fields model validation requires on this record.
        /// RequiredAttribute rejects null, empty and whitespace-only strings here, and every other
        /// field may be absent.
        /// </summary>
        [Required]
        public string DisplayName { get; set; }
        [Required]
        public string Email { get; set; }
        public string Type { get; set; }
        public OrganizationDto Organization { get; set; }
        /// <summary>
        /// Members, administrators and refused senders each arrive as one delimited string rather
        /// than a list, so every reader has to split it on the separators before use.
        /// </summary>
        public string Members { get; set; }
        public string DistributionListAdmin { get; set; }
        public string RefusedSender { get; set; }
        public ExchangeDistributionListAdvancePropertiesDto UnblockProperties { get; set; }
        /// <summary>
        /// Starts as an empty list, so code can read it or add trustees without a null check. A
        /// body that explicitly sends null can still replace it.
        /// </summary>
        public List<ExchangeListPermissionDto> RecipientPermission { get; set; } = new List<ExchangeListPermissionDto>();
        public bool HasFullControl { get; set; }
        public bool IsSuperAdmin { get; set; }
        public int CreatedByUserId { get; set; }
        public DateTime CreateDateTime { get; set; }
        /// <summary>
        /// These four lists start empty and gather outcomes for this one list: general validation
        /// messages, member validation messages, and the member and refused-sender addresses that
        /// were not found.
        /// </summary>
        public List<string> ValidationResults { get; set; } = new List<string>();
        public List<string> MembersValidationResults { get; set; } = new List<string>();
        public List<string> NotFoundMembers { get; set; } = new List<string>();
        public List<string> NotFoundRejectedMembers { get; set; } = new List<string>();

        /// <summary>A dynamic list as the dynamic-list transaction reads it: its account, rule, parent organization, addresses, senders and schedule.</summary>
        public string DateCreated { get; set; }
        public string SamAccountName { get; set; }
        public string ExchangeServer { get; set; }
        public string EmailAccountName { get; set; }
        public string SharedMailBoxName { get; set; }
        public string DynamicFieldName { get; set; }
        public string DynamicFieldValue { get; set; }
        public string DynamicOperator { get; set; }
        public string DistributionListEmail { get; set; }
        /// <summary>
        /// ParentId is a plain int, so an unset parent reads as 0.
        /// </summary>
        public int ParentId { get; set; }
        public bool IsActive { get; set; }
        public string AdGroupId { get; set; }
        /// <summary>
        /// Unlike the result lists above, these five lists have no initializer and stay null until
        /// assigned, so readers must check for null before iterating.
        /// </summary>
        public List<string> EmailAddresses { get; set; }
        public List<string> AcceptedSenders { get; set; }
        public List<string> RejectedSenders { get; set; }
        public List<string> SendOnBehalfUsers { get; set; }
        public List<string> GrantSendAsPermission { get; set; }
        /// <summary>
        /// Null unless a schedule is assigned.
        /// </summary>
        public Triggers.WorkflowScheduleTrigger Trigger { get; set; }
    }

    /// <summary>How a dynamic list's rule compares its field with its value.</summary>
    public enum ExchangeDynamicListRuleOperator
    {
        /// <summary>
        /// The members have no explicit values, so they number from 0 in order: Equals 0, NotEquals
        /// 1, StartsWith 2, EndsWith 3, Contains 4. Reordering them changes any stored or
        /// serialized number. DynamicOperator on the list record is a string, not this enum.
        /// </summary>
        Equals,
        NotEquals,
        StartsWith,
        EndsWith,
        Contains
    }

    /// <summary>Who holds a right on a list (its administrators: full control).</summary>
    public class ExchangeListPermissionDto
    {
        public string Trustee { get; set; }
        public bool IsRangeUpdate { get; set; }
    }

    /// <summary>
    /// OrganizationId is nullable, so a search can leave the organization unset instead of sending
    /// 0.
    /// </summary>
    public class ExchangeDistributionListSearchDto
    {
        public int? OrganizationId { get; set; }
        public string SearchTerm { get; set; }
        public bool IsSecurityPrincipal { get; set; }
        public bool IsSuperAdmin { get; set; }
    }

    public class ExchangeDistributionListsDto : StatusDto
    {
        /// <summary>
        /// Starts empty, so an answer with no lists serializes an empty array rather than null.
        /// </summary>
        public List<ExchangeDistributionListDto> List { get; set; } = new List<ExchangeDistributionListDto>();
    }

    /// <summary>
    /// Answers the administrators of the list picked by DistributionListId as one delimited string.
    /// </summary>
    public class ExchangeDistributionLisAdministratorsDto : StatusDto
    {
        public int DistributionListId { get; set; }
        public string DistributionListAdmin { get; set; }
    }

    /// <summary>
    /// ListAdmin is the one field model validation requires, so an empty or whitespace-only value
    /// is rejected.
    /// </summary>
    public class UpdateExchangeDLAdminDto
    {
        public int DistributionListId { get; set; }
        [Required]
        public string ListAdmin { get; set; }
    }

    /// <summary>
    /// Members and RecipientPermissionsRanges both travel as delimited strings keyed by
    /// DistributionListId.
    /// </summary>
    public class ExchangeDistributionListMembersDto : StatusDto
    {
        public int DistributionListId { get; set; }
        public string Members { get; set; }
        public string RecipientPermissionsRanges { get; set; }
    }

    /// <summary>
    /// The size limits are strings, not numbers, so whatever unit text they carry passes through
    /// without parsing.
    /// </summary>
    public class ExchangeDistributionListAdvancePropertiesDto : StatusDto
    {
        public int DistributionListId { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public bool HiddenFromAddressLists { get; set; }
        public string MaxSendSize { get; set; }
        public string MaxReceiveSize { get; set; }
        public string Administrators { get; set; }
    }

    public class GetExchangeDistributionListByAdministratorDto
    {
        [Required]
        public string AdministratorEmail { get; set; }
    }

    /// <summary>
    /// A required EmailAddress and a DistributionListId ask whether that address belongs to that
    /// list. IsUserListMemberOutputDto answers with the same address and IsMember.
    /// </summary>
    public class IsUserListMemberDto
    {
        public int DistributionListId { get; set; }
        [Required]
        public string EmailAddress { get; set; }
    }

    public class IsUserListMemberOutputDto : StatusDto
    {
        public string EmailAddress { get; set; }
        public bool IsMember { get; set; }
    }

    /// <summary>Lists made in one request: each its name, members and refused senders.</summary>
    public class ExchangeBulkDistributionListDto : StatusDto
    {
        public int OrganizationId { get; set; }
        /// <summary>
        /// Starts empty. Each item carries its own validation and not-found lists, so outcomes are
        /// kept per list rather than per request.
        /// </summary>
        public List<ExchangeBulkDistributionListItemDto> BulkList { get; set; } = new List<ExchangeBulkDistributionListItemDto>();
    }

    public class ExchangeBulkDistributionListItemDto
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Members { get; set; }
        public string MembersToBeRefused { get; set; }
        public bool HasFullControl { get; set; }
        public List<string> ValidationResults { get; set; } = new List<string>();
        public List<string> MembersValidationResults { get; set; } = new List<string>();
        public List<string> NotFoundMembers { get; set; } = new List<string>();
        public List<string> NotFoundRejectedMembers { get; set; } = new List<string>();
    }

    /// <summary>What NewExchangeDistributionList sends to the Exchange server: the list's row and its group.</summary>
    public class ExchangeDistributionListCommandDto
    {
        /// <summary>
        /// ListId and OrganizationId tie the command to stored rows, while Group carries the
        /// settings in the shared provisioning type.
        /// </summary>
        public int ListId { get; set; }
        public int OrganizationId { get; set; }
        public ExchangeGroupSettingPDto Group { get; set; }
    }

    /// <summary>The list once the Exchange server was asked to make it (ProvisionStatus).</summary>
    public class ExchangeDistributionListProvisionDto : StatusDto
    {
        /// <summary>
        /// ProvisioningStatus is a bare int. Entity, the full list record, is null until assigned.
        /// </summary>
        public int ProvisioningStatus { get; set; }
        public ExchangeDistributionListDto Entity { get; set; }
    }

    /// <summary>The RALMEFEN routes' members or administrators: addresses separated by '|'.</summary>
    public class RalmefenExchangeRecipientListDto
    {
        public string OrganizationName { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Members is required, so an empty or whitespace-only string fails validation.
        /// OrganizationName and GroupName pick the list by name rather than by id.
        /// </summary>
        [Required]
        public string Members { get; set; }
        public string RecipientPermissionsRanges { get; set; }
    }

    /// <summary>A list as the RALMEFEN routes answer it.</summary>
    public class RalmefenExchangeDistributionListDetailsDto
    {
        /// <summary>
        /// Copies Id, DisplayName, Email (as EmailAddress) and the organization's SystemName from a
        /// full record. A record without an Organization yields a null OrganizationName, while a
        /// null record throws NullReferenceException.
        /// </summary>
        public RalmefenExchangeDistributionListDetailsDto(ExchangeDistributionListDto list)
        {
            Id = list.Id;
            DisplayName = list.DisplayName;
            EmailAddress = list.Email;
            OrganizationName = list.Organization?.SystemName;
        }

        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string OrganizationName { get; set; }
    }
}
