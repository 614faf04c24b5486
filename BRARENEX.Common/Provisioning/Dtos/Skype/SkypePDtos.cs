// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Skype, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Skype
{
    /// <summary>
    /// Like the other ListPDto types, this only wraps a collection under the member name Policies.
    /// A missing element reads back as null, not as an empty list.
    /// </summary>
    [DataContract]
    public class ArchivingPolicyListPDto
    {
        [DataMember] public List<ArchivingPolicyPDto> Policies { get; set; }
    }

    [DataContract]
    public class ArchivingPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// Both archiving flags are bools, so a policy sent without them reads back with archiving
        /// off in both directions.
        /// </summary>
        [DataMember] public bool ArchiveInternal { get; set; }
        [DataMember] public bool ArchiveExternal { get; set; }
    }

    [DataContract]
    public class ConferencingPolicyListPDto
    {
        [DataMember] public List<ConferencingPolicyPDto> Policies { get; set; }
    }

    [DataContract]
    public class ConferencingPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// A sender that leaves a bool out gets false, and one that leaves MaxMeetingSize out gets
        /// 0.
        /// </summary>
        [DataMember] public bool AllowAnonymousParticipantsInMeetings { get; set; }
        [DataMember] public bool AllowConferenceRecording { get; set; }
        [DataMember] public bool AllowExternalUsersToRecordMeeting { get; set; }
        [DataMember] public int MaxMeetingSize { get; set; }
        [DataMember] public bool AllowIPAudio { get; set; }
        [DataMember] public bool AllowIPVideo { get; set; }
        /// <summary>
        /// AllowIPAudioVideo and EnableAppDesktopSharing are strings, not bools like the members
        /// around them. They accept any text, and nothing here checks that text.
        /// </summary>
        [DataMember] public string AllowIPAudioVideo { get; set; }
        [DataMember] public bool EnableDialInConferencing { get; set; }
        [DataMember] public bool AllowAnonymousUsersToDialOut { get; set; }
        [DataMember] public bool AllowNonEnterpriseVoiceUsersToDialOut { get; set; }
        [DataMember] public bool AllowMultiView { get; set; }
        [DataMember] public bool EnableDataCollaboration { get; set; }
        [DataMember] public bool AllowExternalUsersToSaveContent { get; set; }
        [DataMember] public bool EnableFileTransfer { get; set; }
        [DataMember] public bool AllowAnnotations { get; set; }
        [DataMember] public bool DisablePowerPointAnnotations { get; set; }
        [DataMember] public bool AllowPolls { get; set; }
        [DataMember] public bool AllowQandA { get; set; }
        [DataMember] public bool AllowUserToScheduleMeetingsWithAppSharing { get; set; }
        [DataMember] public bool AllowParticipantControl { get; set; }
        [DataMember] public bool AllowExternalUserControl { get; set; }
        [DataMember] public string EnableAppDesktopSharing { get; set; }
        [DataMember] public bool EnableP2PFileTransfer { get; set; }
        [DataMember] public bool EnableP2PRecording { get; set; }
        [DataMember] public bool EnableMultiViewJoin { get; set; }
    }

    [DataContract]
    public class DialPlanPolicyListPDto
    {
        [DataMember] public List<DialPlanPolicyPDto> Policies { get; set; }
    }

    [DataContract]
    public class DialPlanPolicyPDto
    {
        /// <summary>
        /// The rules are carried inline as full NormalizationRulesPDto objects, each with its own
        /// DialPlanName. Nothing here makes that name match this policy's Name.
        /// </summary>
        [DataMember] public List<NormalizationRulesPDto> NormalizationRules { get; set; }
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// Name and SimpleName are two separate strings with nothing that links them.
        /// </summary>
        [DataMember] public string SimpleName { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string DialinConferencingRegion { get; set; }
        [DataMember] public string ExternalAccessPrefix { get; set; }
    }

    [DataContract]
    public class ExternalAccessPolicyListPDto
    {
        [DataMember] public List<ExternalAccessPolicyPDto> Policies { get; set; }
    }

    [DataContract]
    public class ExternalAccessPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// All four access flags default to false when the sender leaves them out.
        /// </summary>
        [DataMember] public bool EnableFederationAccess { get; set; }
        [DataMember] public bool EnableXmppAccess { get; set; }
        [DataMember] public bool EnableOutsideAccess { get; set; }
        [DataMember] public bool EnablePublicCloudAccess { get; set; }
    }

    [DataContract]
    public class LocationPolicyListPDto
    {
        [DataMember] public List<LocationPolicyPDto> Policies { get; set; }
    }

    [DataContract]
    public class LocationPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public bool EnhancedEmergencyServicesEnabled { get; set; }
        /// <summary>
        /// LocationRequired and ConferenceMode are free strings, while
        /// EnhancedEmergencyServicesEnabled and UseLocationForE911Only are bools.
        /// </summary>
        [DataMember] public string LocationRequired { get; set; }
        [DataMember] public bool UseLocationForE911Only { get; set; }
        [DataMember] public string PstnUsage { get; set; }
        [DataMember] public string EmergencyDialString { get; set; }
        [DataMember] public string EmergencyDialMask { get; set; }
        [DataMember] public string NotificationUri { get; set; }
        [DataMember] public string ConferenceUri { get; set; }
        [DataMember] public string ConferenceMode { get; set; }
    }

    [DataContract]
    public class MeetingConfigurationListPDto
    {
        /// <summary>
        /// The member is called Policies even though it holds MeetingConfigurationPDto items. That
        /// name is the element name on the wire.
        /// </summary>
        [DataMember] public List<MeetingConfigurationPDto> Policies { get; set; }
    }

    [DataContract]
    public class MeetingConfigurationPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public bool PstnCallersBypassLobby { get; set; }
        /// <summary>
        /// DesignateAsPresenter is a string, unlike the bool switches next to it.
        /// </summary>
        [DataMember] public string DesignateAsPresenter { get; set; }
        [DataMember] public bool AssignedConferenceTypeByDefault { get; set; }
        [DataMember] public bool AdmitAnonymousUsersByDefault { get; set; }
        [DataMember] public string LogoURL { get; set; }
        [DataMember] public string HelpURL { get; set; }
        [DataMember] public string LegalURL { get; set; }
        [DataMember] public string CustomFooterText { get; set; }
    }

    [DataContract]
    public class MobilityPolicyListPDto
    {
        [DataMember] public List<MobilityPolicyPDto> Policies { get; set; }
    }

    [DataContract]
    public class MobilityPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// EnableMobility and EnableOutsideVoice are independent bools. Nothing here stops outside
        /// voice from being set while mobility is off.
        /// </summary>
        [DataMember] public bool EnableMobility { get; set; }
        [DataMember] public bool EnableOutsideVoice { get; set; }
    }

    [DataContract]
    public class NormalizationRulesListPDto
    {
        [DataMember] public List<NormalizationRulesPDto> NormalizationRules { get; set; }
    }

    [DataContract]
    public class NormalizationRulesPDto
    {
        /// <summary>
        /// A rule carries the name of the dial plan it belongs to. This lets it travel on its own
        /// in NormalizationRulesListPDto as well as inside a DialPlanPolicyPDto.
        /// </summary>
        [DataMember] public string DialPlanName { get; set; }
        [DataMember] public string NormalizationRuleName { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string Pattern { get; set; }
        [DataMember] public string Translation { get; set; }
        /// <summary>
        /// Pattern and Translation are opaque strings here, and only this flag is typed.
        /// </summary>
        [DataMember] public bool IsInternalExtension { get; set; }
    }

    [DataContract]
    public class PersistentChatPolicyListPDto
    {
        [DataMember] public List<PersistentChatPolicyPDto> Policies { get; set; }
    }

    [DataContract]
    public class PersistentChatPolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public bool EnablePersistentChat { get; set; }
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
        /// <summary>
        /// MaximumLogonAttempts and PINLifetime are serialized whatever their Set and Enable flags
        /// say. A reader must check the flag before using the number.
        /// </summary>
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
        /// <summary>
        /// PstnUsages is a list of names only, of the same shape as VoicePolicyPDto.PstnUsages.
        /// </summary>
        [DataMember] public List<string> PstnUsages { get; set; }
    }

    /// <summary>
    /// This type has no data members, so it serializes as an empty element. Anything a sender puts
    /// inside it is skipped on reading.
    /// </summary>
    [DataContract]
    public class SkypeAdvancedUsersListPDto
    {
    }

    [DataContract]
    public class SkypeApplicationServiceListPDto
    {
        [DataMember] public List<SkypeApplicationServicePDto> Services { get; set; }
    }

    /// <summary>
    /// This is an empty contract as well, which carries no data in either direction.
    /// </summary>
    [DataContract]
    public class SkypeBulkUsersListPDto
    {
    }

    [DataContract]
    public class SkypeCreateWorkflowPDto
    {
        /// <summary>
        /// Like most request types below, this carries a whole SkypeServerSettingsPDto. Each
        /// request therefore brings the server's connection and tuning values along with its own
        /// fields.
        /// </summary>
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string LineUri { get; set; }
        /// <summary>
        /// Ivr and Active are bools, so a create request that leaves them out reads them as false.
        /// </summary>
        [DataMember] public bool Ivr { get; set; }
        [DataMember] public bool Active { get; set; }
    }

    [DataContract]
    public class SkypeFederatedDomainListPDto
    {
        [DataMember] public List<SkypeFederatedDomainPDto> Domains { get; set; }
    }

    [DataContract]
    public class SkypeFederatedDomainPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string DomainName { get; set; }
        /// <summary>
        /// A federated domain is a pair of DomainName and ProxyFqdn, plus the server settings it is
        /// applied with.
        /// </summary>
        [DataMember] public string ProxyFqdn { get; set; }
    }

    [DataContract]
    public class SkypeRegistrarPoolPDto
    {
        /// <summary>
        /// This pairs a numeric RegistrarServerId with a string Identity. Nothing here checks that
        /// the two name the same pool.
        /// </summary>
        [DataMember] public int RegistrarServerId { get; set; }
        [DataMember] public string Identity { get; set; }
    }

    [DataContract]
    public class SkypeApplicationServicePDto
    {
        /// <summary>
        /// ApplicationServerServerId keeps its name as it stands, because that name is its element
        /// name on the wire.
        /// </summary>
        [DataMember] public int ApplicationServerServerId { get; set; }
        [DataMember] public string Identity { get; set; }
    }

    [DataContract]
    public class SkypeRegistrarPoolListPDto
    {
        [DataMember] public List<SkypeRegistrarPoolPDto> Pools { get; set; }
    }

    [DataContract]
    public class SkypeRegistrarPoolSitePDto
    {
        /// <summary>
        /// SiteId is numeric, while SiteIdentity and SiteDisplayName are strings. All three are
        /// carried side by side.
        /// </summary>
        [DataMember] public int SiteId { get; set; }
        [DataMember] public string SiteIdentity { get; set; }
        [DataMember] public string SiteDisplayName { get; set; }
    }

    [DataContract]
    public class SkypeResponseGroupPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// RoutingMethod and ParticipationPolicy are free strings. AgentAlertTime is an int that
        /// reads back as 0 when left out.
        /// </summary>
        [DataMember] public string RoutingMethod { get; set; }
        [DataMember] public int AgentAlertTime { get; set; }
        [DataMember] public string ParticipationPolicy { get; set; }
        /// <summary>
        /// Agents are listed by URI strings only.
        /// </summary>
        [DataMember] public List<string> AgentsByUri { get; set; }
    }

    /// <summary>
    /// This type has no data members, so nothing travels in it.
    /// </summary>
    [DataContract]
    public class SkypeResponseQueuePDto
    {
    }

    /// <summary>
    /// This holds a server's connection, path, account and tuning values as plain properties. None
    /// has an initializer, so an omitted string reads back as null and an omitted int as 0.
    /// </summary>
    [DataContract]
    public class SkypeServerSettingsPDto
    {
        [DataMember] public string Identity { get; set; }
        [DataMember] public string SkypeFqdn { get; set; }
        /// <summary>
        /// SkypeServerVersion is a string and VersionMajor below is an int. Both are carried, and
        /// nothing here keeps them consistent.
        /// </summary>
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
        /// <summary>
        /// The Runas_ members are separate strings. Their names, underscores included, are their
        /// element names.
        /// </summary>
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
        /// <summary>
        /// User and Password form one credential pair, and PowerShellUsername and
        /// PowerShellPassword below form a second. These are independent members.
        /// </summary>
        [DataMember] public string User { get; set; }
        [DataMember] public string Password { get; set; }
        /// <summary>
        /// SipListenPort and PowerShellPort read back as 0 when the sender omits them.
        /// </summary>
        [DataMember] public int SipListenPort { get; set; }
        [DataMember] public string ImplicitProvisionStatus { get; set; }
        /// <summary>
        /// AutoRestoreServices is a bool, so it reads back as false when left out.
        /// </summary>
        [DataMember] public bool AutoRestoreServices { get; set; }
        [DataMember] public string ExternalServices { get; set; }
        [DataMember] public int PowerShellPort { get; set; }
        [DataMember] public string PowerShellUsername { get; set; }
        [DataMember] public string PowerShellPassword { get; set; }
        [DataMember] public int VersionMajor { get; set; }
        /// <summary>
        /// The PSTN interval and duration mask values are plain ints. The contract places no range
        /// on them.
        /// </summary>
        [DataMember] public int PSTNEquipmentInterval { get; set; }
        [DataMember] public int PSTNPeerInterval { get; set; }
        [DataMember] public int PSTNPhoneInterval { get; set; }
        [DataMember] public int PSTNEquipmentAdditionalDurationMask { get; set; }
        [DataMember] public int PSTNPhoneAdditionalDurationMask { get; set; }
        [DataMember] public int PSTNPeerAdditionalDurationMask { get; set; }
        /// <summary>
        /// The retry counts and timeouts are ints with no units stated here. An omitted one reads
        /// back as 0.
        /// </summary>
        [DataMember] public int NetworkRetryAmount { get; set; }
        [DataMember] public int NetworkRetryTimeout { get; set; }
        [DataMember] public int NetworkTransferRetryAmount { get; set; }
        [DataMember] public int NetworkTransferRetryTimeout { get; set; }
        /// <summary>
        /// The transaction limits read back as 0 when the sender leaves them out.
        /// </summary>
        [DataMember] public int TransactionMaxLoop { get; set; }
        [DataMember] public int TransactionMaxTries { get; set; }
        [DataMember] public int TransactionResponseTimeout { get; set; }
    }

    /// <summary>
    /// This type has no data members, so it serializes as an empty element.
    /// </summary>
    [DataContract]
    public class SkypeSipDomainPDto
    {
    }

    [DataContract]
    public class SkypeTimeZoneListPDto
    {
        [DataMember] public List<string> TimeZones { get; set; }
    }

    [DataContract]
    public class SkypeUserAdvancedSettingsPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string SipAddress { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string RegistrarPool { get; set; }
        [DataMember] public bool Enabled { get; set; }
        [DataMember] public string LineUri { get; set; }
        /// <summary>
        /// VoiceType and VoicePolicyId are nullable, so a value left out stays null instead of
        /// becoming 0. This is unlike the plain bool Enabled above.
        /// </summary>
        [DataMember] public int? VoiceType { get; set; }
        [DataMember] public int? VoicePolicyId { get; set; }
        [DataMember] public string Pin { get; set; }
        /// <summary>
        /// This maps a string key to an int. A Dictionary holds each key at most once, so a user
        /// carries one int per key.
        /// </summary>
        [DataMember] public Dictionary<string, int> Policies { get; set; }
        /// <summary>
        /// Delegates and TeamMembers are lists of addresses. They read back as null when the sender
        /// omits them.
        /// </summary>
        [DataMember] public List<string> Delegates { get; set; }
        [DataMember] public List<string> TeamMembers { get; set; }
    }

    [DataContract]
    public class SkypeUserDelegatePDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string SipAddress { get; set; }
        /// <summary>
        /// A delegate is added or removed one at a time, named by its own SIP address next to the
        /// user's.
        /// </summary>
        [DataMember] public string DelegateSipAddress { get; set; }
    }

    /// <summary>
    /// The DataContractSerializer writes a base class's members before a derived class's own.
    /// StatusPDto's members therefore come ahead of Delegates and TeamMembers on the wire.
    /// </summary>
    [DataContract]
    /// <summary>A user's delegates and team members as the server holds them after a change (its status says whether the change was made).</summary>
    public class SkypeUserForwardingSettingsPDto : StatusPDto
    {
        [DataMember] public List<string> Delegates { get; set; }
        [DataMember] public List<string> TeamMembers { get; set; }
    }

    [DataContract]
    public class SkypeUserPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string SipAddress { get; set; }
    }

    [DataContract]
    public class SkypeUserPinSettingPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string SipAddress { get; set; }
        [DataMember] public string Pin { get; set; }
    }

    /// <summary>
    /// This type has no data members and carries nothing.
    /// </summary>
    [DataContract]
    public class SkypeUserPoliciesListPDto
    {
    }

    [DataContract]
    public class SkypeUserPolicySettingsPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string SipAddress { get; set; }
        /// <summary>
        /// This has the same string-to-int dictionary shape as
        /// SkypeUserAdvancedSettingsPDto.Policies.
        /// </summary>
        [DataMember] public Dictionary<string, int> Policies { get; set; }
    }

    [DataContract]
    public class SkypeUserStatusPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string SipAddress { get; set; }
        /// <summary>
        /// Enabled is a plain bool, so a request that omits it reads as false.
        /// </summary>
        [DataMember] public bool Enabled { get; set; }
    }

    [DataContract]
    public class SkypeUserTeamPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string SipAddress { get; set; }
        /// <summary>
        /// A team member is named by SIP address, paired with the user it belongs to.
        /// </summary>
        [DataMember] public string TeamMemberSipAddress { get; set; }
    }

    [DataContract]
    public class SkypeUserTelephonySettingsPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string SipAddress { get; set; }
        [DataMember] public string LineUri { get; set; }
        /// <summary>
        /// VoicePolicyId is nullable, so a telephony update can leave it null while sending
        /// LineUri.
        /// </summary>
        [DataMember] public int? VoicePolicyId { get; set; }
    }

    [DataContract]
    public class SkypeWorkflowDeletePDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        /// <summary>
        /// A workflow to delete is picked by Name only.
        /// </summary>
        [DataMember] public string Name { get; set; }
    }

    [DataContract]
    public class SkypeWorkflowDetailsPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string LineUri { get; set; }
        [DataMember] public bool Active { get; set; }
        [DataMember] public bool Federation { get; set; }
        [DataMember] public bool Anonymity { get; set; }
        [DataMember] public string GreetingMessage { get; set; }
        [DataMember] public string MusicOnHold { get; set; }
        [DataMember] public List<string> Managers { get; set; }
        /// <summary>
        /// IvrSettings has its own Settings member. One details object can therefore hold two
        /// SkypeServerSettingsPDto instances, and nothing here makes them equal.
        /// </summary>
        [DataMember] public SkypeWorkflowIvrSettingsPDto IvrSettings { get; set; }
    }

    [DataContract]
    public class SkypeWorkflowGeneralSettingsPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// Name selects the workflow, and NewName is a separate member.
        /// </summary>
        [DataMember] public string NewName { get; set; }
        /// <summary>
        /// Federation and Anonymity are nullable here, while they are plain bools in
        /// SkypeWorkflowDetailsPDto. A general-settings object can therefore leave them null
        /// instead of false.
        /// </summary>
        [DataMember] public bool? Federation { get; set; }
        [DataMember] public bool? Anonymity { get; set; }
        [DataMember] public string GreetingMessage { get; set; }
        [DataMember] public string MusicOnHold { get; set; }
    }

    [DataContract]
    public class SkypeWorkflowIvrSettingsPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// Enabled is nullable, while UseMusicOnHoldSettings is a plain bool that reads as false
        /// when omitted.
        /// </summary>
        [DataMember] public bool? Enabled { get; set; }
        [DataMember] public bool UseMusicOnHoldSettings { get; set; }
        [DataMember] public string MOHPlayType { get; set; }
        [DataMember] public string WelcomeMessage { get; set; }
        /// <summary>
        /// Menu options are carried as a list of strings with no structure of their own.
        /// </summary>
        [DataMember] public List<string> MenuOptions { get; set; }
    }

    [DataContract]
    public class SkypeWorkflowManagersSettingsPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// The whole manager list travels as one member, as in SkypeWorkflowDetailsPDto.
        /// </summary>
        [DataMember] public List<string> Managers { get; set; }
    }

    [DataContract]
    public class SkypeWorkflowMusicOnHoldSettingsPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// MOHPlayType is a free string, with the same name and type as the member in
        /// SkypeWorkflowIvrSettingsPDto.
        /// </summary>
        [DataMember] public string MOHPlayType { get; set; }
    }

    [DataContract]
    public class SkypeWorkflowStatusPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// Enabled is a plain bool here, so it reads as false when left out.
        /// </summary>
        [DataMember] public bool Enabled { get; set; }
    }

    [DataContract]
    public class SkypeXmppFederatedDomainListPDto
    {
        [DataMember] public List<SkypeXmppFederatedDomainPDto> Domains { get; set; }
    }

    [DataContract]
    public class SkypeXmppFederatedDomainPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Domain { get; set; }
        /// <summary>
        /// Port is an int that reads back as 0 when the sender omits it.
        /// </summary>
        [DataMember] public int Port { get; set; }
    }

    [DataContract]
    public class VoicePolicyListPDto
    {
        [DataMember] public List<VoicePolicyPDto> Policies { get; set; }
    }

    [DataContract]
    public class VoicePolicyPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// Each of these call features is a plain bool that defaults to false when absent.
        /// </summary>
        [DataMember] public bool AllowCallForwarding { get; set; }
        [DataMember] public bool EnableDelegation { get; set; }
        [DataMember] public bool EnableCallTransfer { get; set; }
        [DataMember] public bool EnableCallPark { get; set; }
        [DataMember] public bool AllowSimulRing { get; set; }
        [DataMember] public bool EnableTeamCall { get; set; }
        [DataMember] public bool AllowPSTNReRouting { get; set; }
        [DataMember] public bool EnableBWPolicyOverride { get; set; }
        [DataMember] public bool EnableMaliciousCallTracing { get; set; }
        [DataMember] public bool EnableBusyOptions { get; set; }
        /// <summary>
        /// PstnUsages is a list of usage names, of the same shape as PstnUsageListPDto.PstnUsages.
        /// </summary>
        [DataMember] public List<string> PstnUsages { get; set; }
        /// <summary>
        /// The usage type is a free string, and the custom usages travel as a separate list.
        /// </summary>
        [DataMember] public string CallForwardingSimulRingUsageType { get; set; }
        [DataMember] public List<string> CustomCallForwardingSimulRingUsages { get; set; }
    }

    [DataContract]
    public class WelcomeMessageSettingsPDto
    {
        [DataMember] public SkypeServerSettingsPDto Settings { get; set; }
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// The message text is carried as one string, next to the Name that picks the workflow.
        /// </summary>
        [DataMember] public string Message { get; set; }
    }

    /// <summary>A policy profile given to a user, by the ids the server knows them by.</summary>
    [DataContract]
    public class PolicyProfile2UserPDto
    {
        /// <summary>
        /// All three ids are plain ints, so any id the sender leaves out reads back as 0.
        /// </summary>
        [DataMember] public int Id { get; set; }
        [DataMember] public int PolicyProfileId { get; set; }
        [DataMember] public int UserId { get; set; }
    }
}
