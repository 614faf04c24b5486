// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Skype, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Skype
{
    [DataContract]
    public class ArchivingPolicyListPDto
    {
    }

    [DataContract]
    public class ArchivingPolicyPDto
    {
    }

    [DataContract]
    public class ConferencingPolicyListPDto
    {
    }

    [DataContract]
    public class ConferencingPolicyPDto
    {
    }

    [DataContract]
    public class DialPlanPolicyListPDto
    {
    }

    [DataContract]
    public class DialPlanPolicyPDto
    {
    }

    [DataContract]
    public class ExternalAccessPolicyListPDto
    {
    }

    [DataContract]
    public class ExternalAccessPolicyPDto
    {
    }

    [DataContract]
    public class LocationPolicyListPDto
    {
    }

    [DataContract]
    public class LocationPolicyPDto
    {
    }

    [DataContract]
    public class MeetingConfigurationListPDto
    {
    }

    [DataContract]
    public class MeetingConfigurationPDto
    {
    }

    [DataContract]
    public class MobilityPolicyListPDto
    {
    }

    [DataContract]
    public class MobilityPolicyPDto
    {
    }

    [DataContract]
    public class NormalizationRulesListPDto
    {
    }

    [DataContract]
    public class NormalizationRulesPDto
    {
    }

    [DataContract]
    public class PersistentChatPolicyListPDto
    {
    }

    [DataContract]
    public class PersistentChatPolicyPDto
    {
    }

    [DataContract]
    public class PinPolicyListPDto
    {
        [DataMember] public List<PinPolicyPDto> Policies { get; set; }
    }

    [DataContract]
    public class PinPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public int MinPasswordLength { get; set; }
        [DataMember] public bool SetMaximumLogonAttempts { get; set; }
        [DataMember] public int MaximumLogonAttempts { get; set; }
        [DataMember] public bool EnablePinExpiration { get; set; }
        [DataMember] public int PINLifetime { get; set; }
        [DataMember] public int PINHistoryCount { get; set; }
        [DataMember] public bool AllowCommonPatterns { get; set; }
    }

    [DataContract]
    public class PstnUsageListPDto
    {
    }

    [DataContract]
    public class SkypeAdvancedUsersListPDto
    {
    }

    [DataContract]
    public class SkypeApplicationServiceListPDto
    {
    }

    [DataContract]
    public class SkypeBulkUsersListPDto
    {
    }

    [DataContract]
    public class SkypeCreateWorkflowPDto
    {
    }

    [DataContract]
    public class SkypeFederatedDomainListPDto
    {
    }

    [DataContract]
    public class SkypeFederatedDomainPDto
    {
    }

    [DataContract]
    public class SkypeRegistrarPoolListPDto
    {
    }

    [DataContract]
    public class SkypeRegistrarPoolSitePDto
    {
    }

    [DataContract]
    public class SkypeResponseGroupPDto
    {
    }

    [DataContract]
    public class SkypeResponseQueuePDto
    {
    }

    [DataContract]
    public class SkypeServerSettingsPDto
    {
        [DataMember] public string Identity { get; set; }
        [DataMember] public string SkypeFqdn { get; set; }
        [DataMember] public string SkypeServerVersion { get; set; }
        [DataMember] public string SkypeServerType { get; set; }
        [DataMember] public string TopologyMode { get; set; }
        [DataMember] public string SipFqdn { get; set; }
        [DataMember] public string SqlsFqdn { get; set; }
        [DataMember] public string SqlsInstanceName { get; set; }
        [DataMember] public string SharedRolesFqdn { get; set; }
        [DataMember] public string AdminTool { get; set; }
        [DataMember] public string PowerShellUrl { get; set; }
        [DataMember] public string SharedSettings { get; set; }
        [DataMember] public string TopDir { get; set; }
        [DataMember] public string WebDir { get; set; }
        [DataMember] public string WebAppDir { get; set; }
        [DataMember] public string WebSvcDir { get; set; }
        [DataMember] public string CsAdmin { get; set; }
        [DataMember] public string CsMgmt { get; set; }
        [DataMember] public string Runas_OAuth { get; set; }
        [DataMember] public string StorageService { get; set; }
        [DataMember] public string StorageServiceDbUrl { get; set; }
        [DataMember] public string Runas_TopologyMonitoring { get; set; }
        [DataMember] public string Runas_QoEAgent { get; set; }
        [DataMember] public string Runas_QoEAgent_BackEndServer { get; set; }
        [DataMember] public string Runas_QoEAgent_ReportFetch { get; set; }
        [DataMember] public string Runas_QoEAgent_Purge { get; set; }
        [DataMember] public string Runas_QoEAgent_RecordPurge { get; set; }
        [DataMember] public string Runas_QoEAgent_UpdateBin { get; set; }
        [DataMember] public string Runas_QoEAgent_ArchivingBin { get; set; }
        [DataMember] public string Runas_QoEAgent_BackEndServerBin { get; set; }
        [DataMember] public string Runas_QoEAgent_ReportFetchBin { get; set; }
        [DataMember] public string Runas_QoEAgent_QoERecordPurgeBin { get; set; }
        [DataMember] public string Runas_QoEAgent_QoEPurgeBin { get; set; }
        [DataMember] public string Runas_QoEAgent_TopologyMonitoringBin { get; set; }
        [DataMember] public string XdsServer { get; set; }
        [DataMember] public string User { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public int SipListenPort { get; set; }
        [DataMember] public string ImplicitProvisionStatus { get; set; }
        [DataMember] public bool AutoRestoreServices { get; set; }
        [DataMember] public string ExternalServices { get; set; }
        [DataMember] public int PowerShellPort { get; set; }
        [DataMember] public string PowerShellUsername { get; set; }
        [DataMember] public string PowerShellPassword { get; set; }
        [DataMember] public int VersionMajor { get; set; }
    }

    [DataContract]
    public class SkypeSipDomainPDto
    {
    }

    [DataContract]
    public class SkypeTimeZoneListPDto
    {
    }

    [DataContract]
    public class SkypeUserAdvancedSettingsPDto
    {
    }

    [DataContract]
    public class SkypeUserDelegatePDto
    {
    }

    [DataContract]
    public class SkypeUserForwardingSettingsPDto
    {
    }

    [DataContract]
    public class SkypeUserPDto
    {
    }

    [DataContract]
    public class SkypeUserPinSettingPDto
    {
    }

    [DataContract]
    public class SkypeUserPoliciesListPDto
    {
    }

    [DataContract]
    public class SkypeUserPolicySettingsPDto
    {
    }

    [DataContract]
    public class SkypeUserStatusPDto
    {
    }

    [DataContract]
    public class SkypeUserTeamPDto
    {
    }

    [DataContract]
    public class SkypeUserTelephonySettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowDeletePDto
    {
    }

    [DataContract]
    public class SkypeWorkflowDetailsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowGeneralSettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowIvrSettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowManagersSettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowMusicOnHoldSettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowStatusPDto
    {
    }

    [DataContract]
    public class SkypeXmppFederatedDomainListPDto
    {
    }

    [DataContract]
    public class SkypeXmppFederatedDomainPDto
    {
    }

    [DataContract]
    public class VoicePolicyListPDto
    {
    }

    [DataContract]
    public class VoicePolicyPDto
    {
    }

    [DataContract]
    public class WelcomeMessageSettingsPDto
    {
    }

}
