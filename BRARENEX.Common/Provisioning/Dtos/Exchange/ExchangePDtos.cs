// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Exchange, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Exchange
{
    /// <summary>
    /// Policies starts as an empty list when the object is built in code, so callers can add
    /// without a null check. A serializer that skips constructors, as DataContractSerializer does,
    /// still leaves it null when the element is missing.
    /// </summary>
    [DataContract]
    public class ActiveSyncPolicyListPDto
    {
        [DataMember] public List<ActiveSyncPolicyPDto> Policies { get; set; } = new List<ActiveSyncPolicyPDto>();
    }

    [DataContract]
    public class ActiveSyncPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public bool IsDefault { get; set; }
        /// <summary>
        /// The refresh interval, inactivity, length, expiration and history values are strings, not
        /// numbers. This type therefore performs no range or unit check and passes the text through
        /// as given.
        /// </summary>
        [DataMember] public string DevicePolicyRefreshInterval { get; set; }
        [DataMember] public bool AllowNonProvisionableDevices { get; set; }
        [DataMember] public bool DevicePasswordEnabled { get; set; }
        [DataMember] public bool AlphanumericDevicePasswordRequired { get; set; }
        [DataMember] public string MaxInactivityTimeDeviceLock { get; set; }
        [DataMember] public string MinDevicePasswordLength { get; set; }
        [DataMember] public bool PasswordRecoveryEnabled { get; set; }
        [DataMember] public bool RequireDeviceEncryption { get; set; }
        [DataMember] public bool AttachmentsEnabled { get; set; }
        [DataMember] public bool AllowSimpleDevicePassword { get; set; }
        [DataMember] public string DevicePasswordExpiration { get; set; }
        [DataMember] public string DevicePasswordHistory { get; set; }
    }

    /// <summary>
    /// FromAddressMatchesPatterns is one string, not a list, so any set of patterns travels as a
    /// single text value. Enabled reads false when absent.
    /// </summary>
    [DataContract]
    public class BlockedDomainsRulePDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string RuleName { get; set; }
        [DataMember] public string SentToScope { get; set; }
        [DataMember] public string FromAddressMatchesPatterns { get; set; }
        [DataMember] public string RejectMessageReasonText { get; set; }
        [DataMember] public bool Enabled { get; set; }
    }

    /// <summary>
    /// ContentFilterPDto and EmailAddressPDto below declare no members and serialize with no data.
    /// </summary>
    [DataContract]
    public class ContentFilterPDto
    {
    }

    /// <summary>
    /// PrimaryEmailAddress is separate from EmailAddresses. Nothing here requires the primary
    /// address to appear in the list or the list to be free of duplicates.
    /// </summary>
    [DataContract]
    public class EmailAddressListPDto
    {
        [DataMember] public string PrimaryEmailAddress { get; set; }
        [DataMember] public List<string> EmailAddresses { get; set; }
    }

    [DataContract]
    public class EmailAddressPDto
    {
    }

    /// <summary>
    /// MailboxSize is an int and reads 0 when absent. IssueWarningQuota, ProhibitSendQuota,
    /// MaxSendSize and MaxReceiveSize are strings and read null, so only MailboxSize is numeric
    /// here.
    /// </summary>
    [DataContract]
    public class ExchAdvancePropertiesPDto
    {
        [DataMember] public int MailboxSize { get; set; }
        [DataMember] public string IssueWarningQuota { get; set; }
        [DataMember] public string ProhibitSendQuota { get; set; }
        [DataMember] public string MaxSendSize { get; set; }
        [DataMember] public string MaxReceiveSize { get; set; }
        [DataMember] public bool HiddenFromAddressLists { get; set; }
    }

    /// <summary>
    /// Serves as the element type of ExchangeContactsListPDto, so these six members are also what
    /// each listed contact carries.
    /// </summary>
    [DataContract]
    public class ExchGeneralPropertiesPDto
    {
        [DataMember] public string Identity { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string Alias { get; set; }
        [DataMember] public string EmailAddress { get; set; }
    }

    [DataContract]
    public class ExchangeArchiveMailboxListPDto
    {
        [DataMember] public List<ExchangeArchiveMailboxPDto> ArchiveMailboxes { get; set; }
    }

    /// <summary>
    /// ArchiveGuid is held as a string, so no GUID format is checked here. IsEnabled reads false
    /// when absent.
    /// </summary>
    [DataContract]
    public class ExchangeArchiveMailboxPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public string ArchiveName { get; set; }
        [DataMember] public string ArchiveQuota { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
        [DataMember] public string ArchiveGuid { get; set; }
    }

    /// <summary>
    /// This type and the five after it declare no members, so each serializes with no data.
    /// </summary>
    [DataContract]
    public class ExchangeBulkDistributionGroupListPDto
    {
    }

    [DataContract]
    public class ExchangeBulkMailContactListPDto
    {
    }

    [DataContract]
    public class ExchangeBulkUpdateUserListPDto
    {
    }

    [DataContract]
    public class ExchangeBulkUserListPDto
    {
    }

    [DataContract]
    public class ExchangeBulkUserPDto
    {
    }

    [DataContract]
    public class ExchangeChangeMailboxTypePDto
    {
    }

    /// <summary>
    /// ExternalEmailAddress and Alias are independent strings. This type does not require either to
    /// be present.
    /// </summary>
    [DataContract]
    public class ExchangeContactSettingPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string Alias { get; set; }
        [DataMember] public string ExternalEmailAddress { get; set; }
    }

    [DataContract]
    public class ExchangeContactsListPDto
    {
        [DataMember] public List<ExchGeneralPropertiesPDto> Contacts { get; set; }
    }

    /// <summary>
    /// Databases starts as an empty list when built in code, as Policies does in
    /// ActiveSyncPolicyListPDto.
    /// </summary>
    [DataContract]
    public class ExchangeDatabaseListPDto
    {
        [DataMember] public List<ExchangeDatabasePDto> Databases { get; set; } = new List<ExchangeDatabasePDto>();
    }

    [DataContract]
    public class ExchangeDatabasePDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string ServerName { get; set; }
        [DataMember] public string EdbFilePath { get; set; }
        [DataMember] public string LogFolderPath { get; set; }
        /// <summary>
        /// IsMounted reads false when absent, so an unset entry looks unmounted to any reader.
        /// </summary>
        [DataMember] public bool IsMounted { get; set; }
    }

    /// <summary>
    /// Groups starts empty when built in code, and each entry is a full ExchangeGroupSettingPDto,
    /// including its Members and Administrators lists.
    /// </summary>
    [DataContract]
    public class ExchangeDistributionGroupListPDto
    {
        [DataMember] public List<ExchangeGroupSettingPDto> Groups { get; set; } = new List<ExchangeGroupSettingPDto>();
    }

    /// <summary>
    /// Rules maps a rule name to its value. As a Dictionary it keeps each name once, and its
    /// default string comparer is case-sensitive, so "Name" and "name" are separate keys.
    /// </summary>
    [DataContract]
    public class ExchangeDynamicGroupRulesPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string GroupName { get; set; }
        [DataMember] public Dictionary<string, string> Rules { get; set; }
    }

    /// <summary>
    /// Rules and Properties are separate dictionaries with no initializer, so each is null until
    /// set and the same key may appear in both.
    /// </summary>
    [DataContract]
    public class ExchangeDynamicGroupSettingPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string GroupName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        /// <summary>The membership rules by name (recipient kinds included, attributes matched).</summary>
        [DataMember] public Dictionary<string, string> Rules { get; set; }
        [DataMember] public Dictionary<string, string> Properties { get; set; }
    }

    /// <summary>
    /// Carries both Rules and Properties for an existing group, while
    /// ExchangeDynamicListAdvPropPDto below carries Properties only.
    /// </summary>
    [DataContract]
    public class ExchangeDynamicGroupUpdateSettingsPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string GroupName { get; set; }
        [DataMember] public Dictionary<string, string> Rules { get; set; }
        [DataMember] public Dictionary<string, string> Properties { get; set; }
    }

    [DataContract]
    public class ExchangeDynamicListAdvPropPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string GroupName { get; set; }
        [DataMember] public Dictionary<string, string> Properties { get; set; }
    }

    [DataContract]
    public class ExchangeGenericReportInputPDto
    {
    }

    [DataContract]
    public class ExchangeGenericReportListPDto
    {
    }

    /// <summary>
    /// Members and Administrators have no initializer, so they are null until set, and they keep
    /// the order and any duplicates as sent.
    /// </summary>
    [DataContract]
    public class ExchangeGroupSettingPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        /// <summary>The list's address, which names it in its organization.</summary>
        [DataMember] public string GroupName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        /// <summary>The member, administrator or address an operation adds, removes or sets.</summary>
        [DataMember] public string EmailAddress { get; set; }
        [DataMember] public List<string> Members { get; set; }
        [DataMember] public List<string> Administrators { get; set; }
    }

    [DataContract]
    public class ExchangeMailDisclaimerListPDto
    {
        [DataMember] public List<ExchangeMailDisclaimerPDto> Disclaimers { get; set; }
    }

    /// <summary>
    /// ApplyIfSentTo is a single string, and Enabled reads false when absent, so an unset
    /// disclaimer arrives disabled.
    /// </summary>
    [DataContract]
    public class ExchangeMailDisclaimerPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string DisclaimerName { get; set; }
        [DataMember] public string DisclaimerText { get; set; }
        [DataMember] public string ApplyIfSentTo { get; set; }
        [DataMember] public bool Enabled { get; set; }
    }

    /// <summary>
    /// DomainType is free text, so this type accepts any value for it.
    /// </summary>
    [DataContract]
    public class ExchangeMailDomainPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string DomainType { get; set; }
    }

    [DataContract]
    public class ExchangeMailboxAdditionalSetingsPDto
    {
    }

    [DataContract]
    public class ExchangeMailboxDetailsPDto
    {
        [DataMember] public string Identity { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
    }

    [DataContract]
    public class ExchangeMailboxEmailSignaturePDto
    {
    }

    /// <summary>
    /// The export request and ExchangeMailboxImportRequestPDto carry the same four members.
    /// FilePath and RequestName are plain strings that this type does not check.
    /// </summary>
    [DataContract]
    public class ExchangeMailboxExportRequestPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public string FilePath { get; set; }
        [DataMember] public string RequestName { get; set; }
    }

    /// <summary>
    /// DeliverToMailboxAndForward reads false when absent, and ForwardingAddress is null until set.
    /// </summary>
    [DataContract]
    public class ExchangeMailboxForwardingPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public string ForwardingAddress { get; set; }
        [DataMember] public bool DeliverToMailboxAndForward { get; set; }
    }

    [DataContract]
    public class ExchangeMailboxImportRequestPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public string FilePath { get; set; }
        [DataMember] public string RequestName { get; set; }
    }

    [DataContract]
    public class ExchangeMailboxOutOfOfficePDto
    {
    }

    /// <summary>
    /// RequestType is free text that this type does not limit to any set of values.
    /// </summary>
    [DataContract]
    public class ExchangeMailboxPSTCancelRequestPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public string RequestType { get; set; }
    }

    /// <summary>
    /// Password travels as a plain string member here, and this type applies no complexity check to
    /// it.
    /// </summary>
    [DataContract]
    public class ExchangeMailboxPasswordPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public string Password { get; set; }
    }

    [DataContract]
    public class ExchangeMailboxProtocolPDto
    {
    }

    /// <summary>
    /// The widest mailbox type here, and the element type of ExchangeSyncMailboxesListPDto, so
    /// adding or renaming a member changes that list's contract too. MailboxSize is int and reads 0
    /// when absent.
    /// </summary>
    [DataContract]
    public class ExchangeMailboxSettingsPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string Alias { get; set; }
        [DataMember] public string EmailAddress { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string MailboxType { get; set; }
        [DataMember] public string MailboxDatabase { get; set; }
        [DataMember] public int MailboxSize { get; set; }
        [DataMember] public string ArchiveName { get; set; }
    }

    /// <summary>
    /// ItemCount is int, while TotalItemSize and LastLogonTime are strings, so size and time arrive
    /// as text for readers to parse if they need numbers.
    /// </summary>
    [DataContract]
    public class ExchangeMailboxStatsPDto
    {
        [DataMember] public int ItemCount { get; set; }
        [DataMember] public string TotalItemSize { get; set; }
        [DataMember] public string LastLogonTime { get; set; }
    }

    /// <summary>
    /// Picture is a byte array, which the DataContract serializers write as base64 text, about four
    /// characters for every three bytes. It is null when unset.
    /// </summary>
    [DataContract]
    public class ExchangeMailboxUserPhotoPdto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public byte[] Picture { get; set; }
    }

    [DataContract]
    public class ExchangeMailboxesProtocolListPDto
    {
    }

    /// <summary>
    /// Priority is int and reads 0 when absent. Parameters is a list of strings with no
    /// initializer, so it is null until set.
    /// </summary>
    [DataContract]
    public class ExchangeMailflowPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public int Priority { get; set; }
        [DataMember] public bool Enabled { get; set; }
        [DataMember] public string Comment { get; set; }
        [DataMember] public List<string> Parameters { get; set; }
    }

    [DataContract]
    public class ExchangeMessageTraceReportsSearchPDto
    {
    }

    [DataContract]
    public class ExchangeMessageTraceSearchPDto
    {
    }

    [DataContract]
    public class ExchangeOrganizationListPDto
    {
    }

    [DataContract]
    public class ExchangeOrganizationPDto
    {
        [DataMember] public string OrganizationName { get; set; }
    }

    /// <summary>
    /// Every member is a string, so AccessRights reaches readers exactly as sent, with no check
    /// against a fixed set of rights.
    /// </summary>
    [DataContract]
    public class ExchangePFSettingPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        /// <summary>The folder's name, which names it in its organization.</summary>
        [DataMember] public string Identity { get; set; }
        [DataMember] public string Alias { get; set; }
        /// <summary>The address an operation adds, removes or sets.</summary>
        [DataMember] public string EmailAddress { get; set; }
        /// <summary>The user a client permission is granted to, and its access right.</summary>
        [DataMember] public string User { get; set; }
        [DataMember] public string AccessRights { get; set; }
    }

    /// <summary>
    /// As a Dictionary, Permissions holds one right per user. Add throws ArgumentException for a
    /// user already present, while the indexer overwrites that user's right.
    /// </summary>
    [DataContract]
    public class ExchangePFUsersListPDto
    {
        /// <summary>Each user's access right on the folder.</summary>
        [DataMember] public Dictionary<string, string> Permissions { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// EmailAddresses is null until set. ExchangeRecipientListPDto, PolicyUserListPDto and
    /// ResourceDelegateListPDto share this shape but remain separate contracts.
    /// </summary>
    [DataContract]
    public class ExchangePermissionUserListPDto
    {
        [DataMember] public List<string> EmailAddresses { get; set; }
    }

    [DataContract]
    public class ExchangePolicySettingPDto
    {
        [DataMember] public string PolicyName { get; set; }
    }

    [DataContract]
    public class ExchangePublicFolderPDto
    {
    }

    [DataContract]
    public class ExchangePublicFoldersListPDto
    {
    }

    [DataContract]
    public class ExchangeRecipientListPDto
    {
        [DataMember] public List<string> EmailAddresses { get; set; }
    }

    [DataContract]
    public class ExchangeServerListPDto
    {
    }

    /// <summary>
    /// HostName, DomainController, RootOu and the administrator login pair are plain strings.
    /// DomainController and RootOu match the names used in ActiveDirectorySettingsPDto.
    /// </summary>
    [DataContract]
    public class ExchangeSettingsPDto
    {
        [DataMember] public string HostName { get; set; }
        [DataMember] public string DomainController { get; set; }
        [DataMember] public string RootOu { get; set; }
        [DataMember] public string AdministratorLogin { get; set; }
        [DataMember] public string AdministratorPassword { get; set; }
    }

    [DataContract]
    public class ExchangeSyncMailboxesListPDto
    {
        [DataMember] public List<ExchangeMailboxSettingsPDto> Mailboxes { get; set; }
    }

    [DataContract]
    public class ExchangeUpdateAccountControlPDto
    {
    }

    /// <summary>
    /// Both members are nullable, so null stays distinct from false or any date and can mark a
    /// value that was not given.
    /// </summary>
    [DataContract]
    public class ExchangeUpdateAccountExpiryDatePDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
        [DataMember] public DateTime? AccountExpiryDate { get; set; }
        [DataMember] public bool? IsAccntExpirySet { get; set; }
    }

    /// <summary>
    /// Differs from ExgMbImportReqStatPDto only in having SourceAlias instead of TargetAlias.
    /// PercentComplete is int and reads 0 when absent.
    /// </summary>
    [DataContract]
    public class ExgMbExportReqStatPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string SourceAlias { get; set; }
        [DataMember] public string StatusDetail { get; set; }
        [DataMember] public int PercentComplete { get; set; }
    }

    [DataContract]
    public class ExgMbImportExportReqStatInputPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string Identity { get; set; }
    }

    [DataContract]
    public class ExgMbImportReqStatPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string TargetAlias { get; set; }
        [DataMember] public string StatusDetail { get; set; }
        [DataMember] public int PercentComplete { get; set; }
    }

    [DataContract]
    public class InactiveUserListPDto
    {
    }

    /// <summary>
    /// Exceptions has no initializer and is null until set. Scope is free text, and Enabled reads
    /// false when absent.
    /// </summary>
    [DataContract]
    public class JournalRulePDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string JournalingMailbox { get; set; }
        [DataMember] public List<string> Exceptions { get; set; }
        [DataMember] public string Scope { get; set; }
        [DataMember] public bool Enabled { get; set; }
    }

    /// <summary>
    /// LitigationHoldDuration is a string, so no numeric check applies here. LitigationHoldEnabled
    /// reads false when absent.
    /// </summary>
    [DataContract]
    public class LitigationHoldSettingsPDto
    {
        [DataMember] public bool LitigationHoldEnabled { get; set; }
        [DataMember] public string LitigationHoldDuration { get; set; }
        [DataMember] public string RetentionComment { get; set; }
        [DataMember] public string RetentionUrl { get; set; }
    }

    [DataContract]
    public class MailboxActiveSyncSettingsListPDto
    {
    }

    [DataContract]
    public class MailboxActiveSyncSettingsPDto
    {
    }

    [DataContract]
    public class MailboxOWAPolicySettingsPDto
    {
    }

    /// <summary>
    /// Errors is null until set, so readers should not expect an empty list, even when IsSucceed is
    /// true.
    /// </summary>
    [DataContract]
    public class MailboxStatusPDto
    {
        [DataMember] public bool IsSucceed { get; set; }
        [DataMember] public List<string> Errors { get; set; }
        [DataMember] public string Identity { get; set; }
    }

    /// <summary>
    /// Members starts as an empty list when built in code, so callers can add to it directly.
    /// </summary>
    [DataContract]
    public class MemberListPDto
    {
        [DataMember] public List<string> Members { get; set; } = new List<string>();
    }

    [DataContract]
    public class MessageTrackingListPdto
    {
    }

    [DataContract]
    public class OWAMailboxPolicyListPDto
    {
        [DataMember] public List<OWAMailboxPolicyPDto> Policies { get; set; } = new List<OWAMailboxPolicyPDto>();
    }

    /// <summary>
    /// IsDefault reads false when absent, and nothing here stops several policies in one list from
    /// all having it set.
    /// </summary>
    [DataContract]
    public class OWAMailboxPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public bool IsDefault { get; set; }
    }

    [DataContract]
    public class OrganizationPDto
    {
        [DataMember] public string OrganizationName { get; set; }
    }

    [DataContract]
    public class OrganizationalUnitPDto
    {
    }

    /// <summary>
    /// Servers starts empty when built in code, and each entry pairs a CasServer with a HostName
    /// and an Enabled flag.
    /// </summary>
    [DataContract]
    public class OutlookAnywhrListPDto
    {
        [DataMember] public List<OutlookAnywhrPDto> Servers { get; set; } = new List<OutlookAnywhrPDto>();
    }

    [DataContract]
    public class OutlookAnywhrPDto
    {
        [DataMember] public string CasServer { get; set; }
        [DataMember] public string HostName { get; set; }
        [DataMember] public bool Enabled { get; set; }
    }

    /// <summary>
    /// Holds a single forwarding address and one flag, not a collection. The flag reads false when
    /// absent.
    /// </summary>
    [DataContract]
    public class PfForwardingListPDto
    {
        [DataMember] public string ForwardingAddress { get; set; }
        [DataMember] public bool DeliverToMailboxAndForward { get; set; }
    }

    [DataContract]
    public class PolicyUserListPDto
    {
        [DataMember] public List<string> EmailAddresses { get; set; }
    }

    [DataContract]
    public class ResourceDelegateListPDto
    {
        [DataMember] public List<string> EmailAddresses { get; set; }
    }

    [DataContract]
    public class ResourceMailboxListPDto
    {
    }

    /// <summary>
    /// AutomateProcessing is free text. The booking window, duration and capacity values are int
    /// and read 0 when absent, and the boolean policy flags read false.
    /// </summary>
    [DataContract]
    public class ResourceMailboxPropertiesPDto
    {
        [DataMember] public string AutomateProcessing { get; set; }
        [DataMember] public bool AllowConflicts { get; set; }
        [DataMember] public int BookingWindowInDays { get; set; }
        [DataMember] public int MaximumDurationInMinutes { get; set; }
        [DataMember] public bool AllowRecurringMeetings { get; set; }
        [DataMember] public int ResourceCapacity { get; set; }
        [DataMember] public bool AllBookInPolicy { get; set; }
        [DataMember] public bool AllRequestInPolicy { get; set; }
        [DataMember] public bool AllRequestOutOfPolicy { get; set; }
    }

    [DataContract]
    public class TrackingEventListPDto
    {
    }

}
