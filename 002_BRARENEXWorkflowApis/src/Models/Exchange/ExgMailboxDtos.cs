/*
 * Carries Exchange mailboxes and their settings between the API routes and the mailbox jobs. It
 * covers the mailbox record with its lists and searches, resource and archive mailboxes, and one
 * request type for each change, such as password, addresses, forwarding, quotas, out-of-office,
 * expiry and booking rules. Some members only give a value a second name that the jobs bind
 * (TargetResourceId, NewPassword, OutPath). JsonIgnore keeps the read-only alias, job-side state
 * and OutPath out of JSON. Most requests pick a mailbox by MailboxId and a few by ResourceId. The
 * file also adds OrganizationalUnitPathDto to the ExchangeServer namespace.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>A mailbox of an organization (an ExgMailbox row); ResourceId is its identity on the Exchange server.</summary>
    public class ExgMailboxDto : StatusDto
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        /// <summary>
        /// DisplayName, UserName and DomainName are the fields model validation requires.
        /// EmailAddress, Password and the rest may be absent.
        /// </summary>
        [Required]
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        [Required]
        public string UserName { get; set; }
        [Required]
        public string DomainName { get; set; }
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public string MailboxType { get; set; }
        /// <summary>
        /// Reads true unless the body sends false.
        /// </summary>
        public bool MailboxAccountStatus { get; set; } = true;
        public int MailboxSize { get; set; }
        public int ServerRoleId { get; set; }
        public string ResourceId { get; set; }
        public string MailboxDatabaseName { get; set; }
        public string Location { get; set; }
        public int SeatTypeId { get; set; }
        public string IdsDc { get; set; }
        /// <summary>
        /// Nullable, so an absent value stays distinct from an explicit false.
        /// </summary>
        public bool? SendWelcomeEmail { get; set; }
        public bool DisablePasswordResetPolicy { get; set; }
        public int OwnerId { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        /// <summary>The mailbox's identity on its server under the name the mailbox jobs read.</summary>
        [JsonIgnore]
        public string TargetResourceId => ResourceId;

        /// <summary>-1 or 2 when the mailbox is deleted; a recorded mailbox is not (deleted ones are dropped).</summary>
        [JsonIgnore]
        public int MailboxStatus { get; set; }

        /// <summary>Whether a PST export or import request of the mailbox is still queued or running.</summary>
        [JsonIgnore]
        public bool? IsPstExportAlreadyInProgress { get; set; }
        /// <summary>
        /// The import counterpart of the export flag above, also left out of JSON and null until
        /// set.
        /// </summary>
        [JsonIgnore]
        public bool? IsPstImportAlreadyInProgress { get; set; }
    }

    public class ExgMailboxesDto : StatusDto
    {
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public IList<ExgMailboxDto> Mailboxes { get; set; }
        public int TotalRecords { get; set; }
    }

    public class ExgMailboxSearchDto
    {
        public int OrganizationId { get; set; }
        public string MailboxType { get; set; }
        public string SearchTerm { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }

    public class ExgMailboxEnableDisableDto
    {
        /// <summary>
        /// Picks the mailbox by ResourceId rather than MailboxId. MailboxAccountStatus has no
        /// default here, so an omitted value reads false.
        /// </summary>
        public string ResourceId { get; set; }
        public bool MailboxAccountStatus { get; set; }
    }

    public class ExchangeResourceMailboxDto : ExgMailboxDto
    {
        /// <summary>
        /// ResourceCapacity is the only addition. Every inherited field applies to resource
        /// mailboxes too, including the three required ones.
        /// </summary>
        public int ResourceCapacity { get; set; }
    }

    public class ExchangeResourceMailboxesDto : StatusDto
    {
        public IList<ExchangeResourceMailboxDto> ResourceMailboxes { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>
    /// Adds nothing, so resource searches bind exactly like mailbox searches.
    /// </summary>
    public class ExchangeResourceMailboxSearchDto : ExgMailboxSearchDto
    {
    }

    public class CreateArchiveMailboxDto
    {
        public int MailboxId { get; set; }
        public string ArchiveName { get; set; }
    }

    public class GetArchiveMailboxSettingsDto
    {
        public int MailboxId { get; set; }
    }

    public class ExchangeArchiveMailboxDto : StatusDto
    {
        public int MailboxId { get; set; }
        public string ArchiveName { get; set; }
        /// <summary>
        /// ArchiveQuota is text, so its unit is whatever the caller writes.
        /// </summary>
        public string ArchiveQuota { get; set; }
        public bool IsEnabled { get; set; }
        public string ArchiveGuid { get; set; }
    }

    public class ExchangeArchiveMailboxListDto : StatusDto
    {
        public IList<ExchangeArchiveMailboxDto> ArchiveMailboxes { get; set; }
    }

    public class UpdateArchiveMailboxDto
    {
        public int MailboxId { get; set; }
        public string ArchiveQuota { get; set; }
    }

    public class UpdateArchiveMailboxStatusDto
    {
        public int MailboxId { get; set; }
        /// <summary>
        /// True asks to disable the archive, so this flag reads opposite to
        /// ExchangeArchiveMailboxDto.IsEnabled.
        /// </summary>
        public bool IsDisabledArchiveMailbox { get; set; }
    }

    public class UpdateUserGeneralPropertiesDto : StatusDto
    {
        public int MailboxId { get; set; }
        [Required]
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Alias { get; set; }
    }

    public class UserMailboxPasswordDto
    {
        public int MailboxId { get; set; }
        [Required]
        public string Password { get; set; }
        public string ResourceId { get; set; }
        public bool MustChangePasswordOnNextLogon { get; set; }
        public bool DisablePasswordResetPolicy { get; set; }

        /// <summary>Password under the name the mailbox jobs bind.</summary>
        public string NewPassword { get => Password; set => Password = value; }
    }

    public class UserMailboxAdvancedPropertiesDto : StatusDto
    {
        public int MailboxId { get; set; }
        public int MailboxSize { get; set; }
        /// <summary>
        /// The quotas and size limits are strings while MailboxSize is an int, so only MailboxSize
        /// can be compared numerically without parsing.
        /// </summary>
        public string IssueWarningQuota { get; set; }
        public string ProhibitSendQuota { get; set; }
        public string MaxSendSize { get; set; }
        public string MaxReceiveSize { get; set; }
        public bool HiddenFromAddressLists { get; set; }
    }

    public class UserMailboxEmailAddressesDto : StatusDto
    {
        public int MailboxId { get; set; }
        public string PrimaryEmailAddress { get; set; }
        /// <summary>
        /// Null until assigned; the primary address is kept separately in PrimaryEmailAddress.
        /// </summary>
        public IList<string> EmailAddresses { get; set; }
    }

    public class AddUserMailboxEmailAddressDto
    {
        public int MailboxId { get; set; }
        [Required]
        public string EmailAddress { get; set; }
    }

    public class DeleteUserMailboxEmailAddressDto
    {
        public int MailboxId { get; set; }
        [Required]
        public string EmailAddress { get; set; }
        /// <summary>
        /// ResourceId is a list here, unlike the single string on the other requests, and it stays
        /// null unless sent.
        /// </summary>
        public List<string> ResourceId { get; set; }
    }

    public class SetPrimaryEmailAddressDto
    {
        public int MailboxId { get; set; }
        [Required]
        public string EmailAddress { get; set; }
    }

    public class ExchangeMailboxForwardingDto : StatusDto
    {
        public int MailboxId { get; set; }
        /// <summary>
        /// ForwardingAddress and DeliverToMailboxAndForward are the route's form, and the members
        /// below hold the jobs' form. Nothing in this type keeps the two forms in step.
        /// </summary>
        public string ForwardingAddress { get; set; }
        public bool DeliverToMailboxAndForward { get; set; }

        /// <summary>The forwarding as the mailbox jobs bind it: to a recipient's address, or (IsForwardSet) to an outside SMTP address, kept too when DeliverToBoth.</summary>
        public bool IsForwardSet { get; set; }
        public string EmailAddress { get; set; }
        public bool DiscardMailOnEN { get; set; }
        public bool DeliverToBoth { get; set; }
    }

    public class ExchangeMailboxStatsDto : StatusDto
    {
        public int MailboxId { get; set; }
        public int ItemCount { get; set; }
        public string TotalItemSize { get; set; }
        /// <summary>
        /// TotalItemSize and LastLogonTime are kept as strings, not parsed values.
        /// </summary>
        public string LastLogonTime { get; set; }
        public int MailboxSize { get; set; }
    }

    public class ExchangeBulkUserListDto : StatusDto
    {
        public IList<ExchangeRecipientDto> Users { get; set; }
    }

    /// <summary>
    /// Adds nothing, so a bulk mailbox binds and validates exactly like a single one.
    /// </summary>
    public class ExgBulkMailboxDto : ExgMailboxDto
    {
    }

    public class ExgBulkStatusDto : StatusDto
    {
        public IList<ExgBulkMailboxDto> Mailboxes { get; set; }
    }

    public class ExchangeMailboxOutOfOfficeDto : StatusDto
    {
        public int MailboxId { get; set; }
        /// <summary>
        /// AutoReplyState is a free string, not an enum, so any state name passes binding.
        /// </summary>
        public string AutoReplyState { get; set; }
        public string InternalMessage { get; set; }
        public string ExternalMessage { get; set; }
    }

    public class ExchangeUpdateAccountExpiryDateDto : StatusDto
    {
        public int MailboxId { get; set; }
        /// <summary>
        /// Both values are nullable, so a request can leave out the expiry date, the flag, or both.
        /// </summary>
        public DateTime? AccountExpiryDate { get; set; }
        public bool? IsAccntExpirySet { get; set; }
    }

    public class PolicyUserListDto : StatusDto
    {
        public IList<PolicyUserDto> PolicyUsers { get; set; }
    }

    public class ResourceMailboxPropertiesDto : StatusDto
    {
        public int MailboxId { get; set; }
        public string AutomateProcessing { get; set; }
        public bool AllowConflicts { get; set; }
        /// <summary>
        /// Both counts default to 0 when absent; their units are days and minutes.
        /// </summary>
        public int BookingWindowInDays { get; set; }
        public int MaximumDurationInMinutes { get; set; }
        public bool AllowRecurringMeetings { get; set; }
        public int ResourceCapacity { get; set; }
        public bool AllBookInPolicy { get; set; }
        public bool AllRequestInPolicy { get; set; }
        public bool AllRequestOutOfPolicy { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    /// <summary>The organizational unit path of an organization, or of a sub-OU in it.</summary>
    public class OrganizationalUnitPathDto
    {
        /// <summary>
        /// OutPath reads and writes this same property under another name and is left out of JSON.
        /// Setting either one changes both, and only OUPath appears in JSON.
        /// </summary>
        public string OUPath { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string OutPath { get => OUPath; set => OUPath = value; }
    }
}
