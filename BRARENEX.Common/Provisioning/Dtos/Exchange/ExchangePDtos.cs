// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Exchange, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Exchange
{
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

    [DataContract]
    public class BlockedDomainsRulePDto
    {
    }

    [DataContract]
    public class ContentFilterPDto
    {
    }

    [DataContract]
    public class EmailAddressListPDto
    {
    }

    [DataContract]
    public class EmailAddressPDto
    {
    }

    [DataContract]
    public class ExchAdvancePropertiesPDto
    {
    }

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
    }

    [DataContract]
    public class ExchangeArchiveMailboxPDto
    {
    }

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
        [DataMember] public bool IsMounted { get; set; }
    }

    [DataContract]
    public class ExchangeDistributionGroupListPDto
    {
    }

    [DataContract]
    public class ExchangeDynamicGroupRulesPDto
    {
    }

    [DataContract]
    public class ExchangeDynamicGroupSettingPDto
    {
    }

    [DataContract]
    public class ExchangeDynamicGroupUpdateSettingsPDto
    {
    }

    [DataContract]
    public class ExchangeDynamicListAdvPropPDto
    {
    }

    [DataContract]
    public class ExchangeGenericReportInputPDto
    {
    }

    [DataContract]
    public class ExchangeGenericReportListPDto
    {
    }

    [DataContract]
    public class ExchangeGroupSettingPDto
    {
    }

    [DataContract]
    public class ExchangeMailDisclaimerListPDto
    {
    }

    [DataContract]
    public class ExchangeMailDisclaimerPDto
    {
    }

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
    }

    [DataContract]
    public class ExchangeMailboxEmailSignaturePDto
    {
    }

    [DataContract]
    public class ExchangeMailboxExportRequestPDto
    {
    }

    [DataContract]
    public class ExchangeMailboxForwardingPDto
    {
    }

    [DataContract]
    public class ExchangeMailboxImportRequestPDto
    {
    }

    [DataContract]
    public class ExchangeMailboxOutOfOfficePDto
    {
    }

    [DataContract]
    public class ExchangeMailboxPSTCancelRequestPDto
    {
    }

    [DataContract]
    public class ExchangeMailboxPasswordPDto
    {
    }

    [DataContract]
    public class ExchangeMailboxProtocolPDto
    {
    }

    [DataContract]
    public class ExchangeMailboxSettingsPDto
    {
    }

    [DataContract]
    public class ExchangeMailboxStatsPDto
    {
    }

    [DataContract]
    public class ExchangeMailboxUserPhotoPdto
    {
    }

    [DataContract]
    public class ExchangeMailboxesProtocolListPDto
    {
    }

    [DataContract]
    public class ExchangeMailflowPDto
    {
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

    [DataContract]
    public class ExchangePFSettingPDto
    {
    }

    [DataContract]
    public class ExchangePFUsersListPDto
    {
    }

    [DataContract]
    public class ExchangePermissionUserListPDto
    {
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
    }

    [DataContract]
    public class ExchangeServerListPDto
    {
    }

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
    }

    [DataContract]
    public class ExchangeUpdateAccountControlPDto
    {
    }

    [DataContract]
    public class ExchangeUpdateAccountExpiryDatePDto
    {
    }

    [DataContract]
    public class ExgMbExportReqStatPDto
    {
    }

    [DataContract]
    public class ExgMbImportExportReqStatInputPDto
    {
    }

    [DataContract]
    public class ExgMbImportReqStatPDto
    {
    }

    [DataContract]
    public class InactiveUserListPDto
    {
    }

    [DataContract]
    public class JournalRulePDto
    {
    }

    [DataContract]
    public class LitigationHoldSettingsPDto
    {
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

    [DataContract]
    public class MailboxStatusPDto
    {
    }

    [DataContract]
    public class MemberListPDto
    {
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

    [DataContract]
    public class OWAMailboxPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public bool IsDefault { get; set; }
    }

    [DataContract]
    public class OrganizationPDto
    {
    }

    [DataContract]
    public class OrganizationalUnitPDto
    {
    }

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

    [DataContract]
    public class PfForwardingListPDto
    {
    }

    [DataContract]
    public class PolicyUserListPDto
    {
    }

    [DataContract]
    public class ResourceDelegateListPDto
    {
    }

    [DataContract]
    public class ResourceMailboxListPDto
    {
    }

    [DataContract]
    public class ResourceMailboxPropertiesPDto
    {
    }

    [DataContract]
    public class TrackingEventListPDto
    {
    }

}
