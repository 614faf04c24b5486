/*
 * Declares a disposable contract for administering a Skype server: connectivity and registrar
 * pools, SIP, federated and XMPP domains, users with their forwarding, delegate, team, telephony,
 * policy and PIN settings, bulk user creation, response groups, queues and workflows, and named
 * policies and meeting configurations. Up to GetSipDomainUsers, each member after ConnectTo takes
 * a single PDto; later members mostly pass a SkypeServerSettingsPDto alongside a PDto or a name
 * string. Changes mostly return StatusPDto, while reads return list or settings PDtos.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    public interface ISkypeEndpoint : IDisposable
    {
        /// <summary>
        /// The only member that takes a ServiceDetailDto; the other members take PDtos, some
        /// alongside a string.
        /// </summary>
        void ConnectTo(ServiceDetailDto serviceDetail);
        /// <summary>
        /// Returns a StatusPDto, the same result type as the add, update and delete members, rather
        /// than a data PDto.
        /// </summary>
        StatusPDto CheckConnectivity(SkypeServerSettingsPDto skypeSettingsPDto);
        SkypeRegistrarPoolListPDto GetRegistrarPools(SkypeServerSettingsPDto skypeSettingsPDto);
        /// <summary>
        /// Federated SIP domains use SkypeFederatedDomainPDto for add and delete, while the read
        /// takes only the server settings and returns the whole list.
        /// </summary>
        StatusPDto AddFederatedSipDomain(SkypeFederatedDomainPDto domain);
        StatusPDto DeleteFederatedSipDomain(SkypeFederatedDomainPDto domain);
        SkypeFederatedDomainListPDto GetFederatedSipDomains(SkypeServerSettingsPDto skypeSettingsPDto);
        /// <summary>
        /// AddSipDomain and AddSimpleUrl share SkypeSipDomainPDto, as do DeleteSipDomain and
        /// RemoveSimpleUrl, so one domain PDto can be passed to both calls of each pair.
        /// </summary>
        StatusPDto AddSipDomain(SkypeSipDomainPDto domain);
        StatusPDto AddSimpleUrl(SkypeSipDomainPDto domain);
        StatusPDto DeleteSipDomain(SkypeSipDomainPDto domain);
        StatusPDto RemoveSimpleUrl(SkypeSipDomainPDto domain);
        SkypeUserPoliciesListPDto GetSkypeUserPolicies(SkypeServerSettingsPDto skypeSettingsPDto);
        /// <summary>
        /// Adding a user takes the same SkypeUserAdvancedSettingsPDto that
        /// UpdateSkypeUserAdvancedSettings takes and GetSkypeUserAdvancedSettings returns, whereas
        /// deletion needs only a SkypeUserPDto.
        /// </summary>
        StatusPDto AddSkypeUser(SkypeUserAdvancedSettingsPDto user);
        StatusPDto UpdateSkypeUserAdvancedSettings(SkypeUserAdvancedSettingsPDto user);
        StatusPDto DeleteSkypeUser(SkypeUserPDto user);
        StatusPDto UpdateSkypeUserForwardingSettings(SkypeUserForwardingSettingsPDto user);
        /// <summary>
        /// Delegate and team-member changes return a SkypeUserForwardingSettingsPDto instead of a
        /// StatusPDto, the same type GetSkypeUserForwardingSettings returns.
        /// </summary>
        SkypeUserForwardingSettingsPDto AddSkypeUserDelegate(SkypeUserDelegatePDto delegateMember);
        SkypeUserForwardingSettingsPDto RemoveSkypeUserDelegate(SkypeUserDelegatePDto delegateMember);
        SkypeUserForwardingSettingsPDto AddSkypeUserTeamMember(SkypeUserTeamPDto teamMember);
        SkypeUserForwardingSettingsPDto RemoveSkypeUserTeamMember(SkypeUserTeamPDto teamMember);
        StatusPDto UpdateSkypeUserStatus(SkypeUserStatusPDto user);
        SkypeUserAdvancedSettingsPDto GetSkypeUserAdvancedSettings(SkypeUserPDto user);
        SkypeUserForwardingSettingsPDto GetSkypeUserForwardingSettings(SkypeUserPDto user);
        /// <summary>
        /// Both bulk members take and return SkypeBulkUsersListPDto, so the list returned by the
        /// feasibility check has the type CreateBulkUsers accepts.
        /// </summary>
        SkypeBulkUsersListPDto GetBulkUserCreationFeasibility(SkypeBulkUsersListPDto bulkUsers);
        SkypeBulkUsersListPDto CreateBulkUsers(SkypeBulkUsersListPDto bulkUsers);
        /// <summary>
        /// Response groups use one SkypeResponseGroupPDto for add, delete, update and read;
        /// GetResponseGroup takes that PDto as its query and returns the same type.
        /// </summary>
        StatusPDto AddResponseGroup(SkypeResponseGroupPDto group);
        StatusPDto DeleteResponseGroup(SkypeResponseGroupPDto group);
        StatusPDto UpdateResponseGroup(SkypeResponseGroupPDto group);
        SkypeResponseGroupPDto GetResponseGroup(SkypeResponseGroupPDto group);
        SkypeApplicationServiceListPDto GetApplicationServices(SkypeServerSettingsPDto skypeSettingsPDto);
        /// <summary>
        /// Response queues follow the same pattern with SkypeResponseQueuePDto.
        /// </summary>
        StatusPDto AddResponseQueue(SkypeResponseQueuePDto queue);
        StatusPDto DeleteResponseQueue(SkypeResponseQueuePDto queue);
        StatusPDto UpdateResponseQueue(SkypeResponseQueuePDto queue);
        SkypeResponseQueuePDto GetResponseQueue(SkypeResponseQueuePDto queue);
        SkypeTimeZoneListPDto GetTimeZones(SkypeServerSettingsPDto skypeSettingsPDto);
        /// <summary>
        /// Workflows are created from SkypeCreateWorkflowPDto and deleted with
        /// SkypeWorkflowDeletePDto; the three status updates take SkypeWorkflowStatusPDto, and each
        /// other workflow update takes its own settings PDto.
        /// </summary>
        StatusPDto CreateWorkflow(SkypeCreateWorkflowPDto workflow);
        /// <summary>
        /// Like GetWorkflowWelcomeMessageSettings, this and GetWorkflowIvrSettings take and return
        /// the same PDto type, so the input also serves as the query.
        /// </summary>
        SkypeWorkflowDetailsPDto GetWorkflowDetails(SkypeWorkflowDetailsPDto workflow);
        SkypeWorkflowIvrSettingsPDto GetWorkflowIvrSettings(SkypeWorkflowIvrSettingsPDto workflow);
        StatusPDto UpdateWorkflowStatus(SkypeWorkflowStatusPDto workflow);
        StatusPDto UpdateWorkflowAnonymityStatus(SkypeWorkflowStatusPDto workflow);
        StatusPDto UpdateWorkflowFederationStatus(SkypeWorkflowStatusPDto workflow);
        StatusPDto UpdateSkypeUserTelephonySettings(SkypeUserTelephonySettingsPDto user);
        StatusPDto UpdateSkypeUserPolicySettings(SkypeUserPolicySettingsPDto user);
        StatusPDto UpdateWorkflowIvrSettings(SkypeWorkflowIvrSettingsPDto workflow);
        StatusPDto UpdateWorkflowGeneralSettings(SkypeWorkflowGeneralSettingsPDto workflow);
        StatusPDto DeleteWorkflow(SkypeWorkflowDeletePDto workflow);
        /// <summary>
        /// Lists users per SIP domain, taking the same SkypeSipDomainPDto used to add and delete
        /// that domain.
        /// </summary>
        SkypeAdvancedUsersListPDto GetSipDomainUsers(SkypeSipDomainPDto domain);

        /// <summary>
        /// XMPP domain add and update take a full SkypeXmppFederatedDomainPDto, but deletion
        /// identifies the domain only by a string next to the server settings.
        /// </summary>
        StatusPDto AddXmppFederatedDomain(SkypeXmppFederatedDomainPDto domainPDto);
        StatusPDto UpdateXmppFederatedDomain(SkypeXmppFederatedDomainPDto domainPDto);
        StatusPDto DeleteXmppFederatedDomain(SkypeServerSettingsPDto skypeSettingsPDto, string domain);
        SkypeXmppFederatedDomainListPDto GetXmppFederatedDomains(SkypeServerSettingsPDto skypeSettingsPDto);

        /// <summary>
        /// The PIN is set through one SkypeUserPinSettingPDto, while GetSkypeUserPinSettings takes
        /// the server settings plus a user string and returns that same type.
        /// </summary>
        StatusPDto UpdateSkypeUserPin(SkypeUserPinSettingPDto userPinSetting);

        SkypeUserPinSettingPDto GetSkypeUserPinSettings(SkypeServerSettingsPDto serverSettingsPDto, string user);


        /// <summary>
        /// Nine policy kinds, dial plan, mobility, conferencing, persistent chat, archiving, PIN,
        /// location, external access and voice, each have a GetAll read of the whole list, Add and
        /// Update taking server settings plus the policy PDto, and a Remove taking server settings
        /// plus the policy name string, with every change returning StatusPDto.
        /// </summary>
        DialPlanPolicyListPDto GetAllDialPlanPolicies(SkypeServerSettingsPDto settingsPDto);
        StatusPDto AddDialPlanPolicy(SkypeServerSettingsPDto settingsPDto, DialPlanPolicyPDto inputPDto);
        StatusPDto UpdateDialPlanPolicy(SkypeServerSettingsPDto settingsPDto, DialPlanPolicyPDto inputPDto);
        StatusPDto RemoveDialPlanPolicy(SkypeServerSettingsPDto settingsPDto, string name);

        //NormalizationRulePolicy
        NormalizationRulesListPDto GetDialPlanPolicyNormalizationRules(SkypeServerSettingsPDto settingsPDto,string dialplanName);
        /// <summary>
        /// Normalization rules are read as a list per dial plan name, but updated through one
        /// NormalizationRulesPDto with no separate dial plan argument.
        /// </summary>
        StatusPDto UpdateDialPlanNormalizationRule(SkypeServerSettingsPDto settingsPDto, NormalizationRulesPDto inputPDto);

        MobilityPolicyListPDto GetAllMobilityPolicies(SkypeServerSettingsPDto skypeSettingsPDto);
        StatusPDto AddMobilityPolicy(SkypeServerSettingsPDto skypeSettingsPDto, MobilityPolicyPDto inputPDto);
        StatusPDto UpdateMobiltyPolicy(SkypeServerSettingsPDto skypeSettingsPDto, MobilityPolicyPDto inputPDto);
        StatusPDto RemoveMobilityPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name);

        ConferencingPolicyListPDto GetAllConferencingPolicies(SkypeServerSettingsPDto skypeSettingsPDto);

        StatusPDto AddConferencingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ConferencingPolicyPDto inputPDto);

        StatusPDto UpdateConferencingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ConferencingPolicyPDto inputPDto);

        StatusPDto RemoveConferencingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name);

        PersistentChatPolicyListPDto GetAllPersistentChatPolicies(SkypeServerSettingsPDto skypeSettingsPDto);

        StatusPDto AddPersistentChatPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PersistentChatPolicyPDto inputPDto);

        StatusPDto UpdatePersistentChatPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PersistentChatPolicyPDto inputPDto);

        StatusPDto RemovePersistentChatPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name);

        ArchivingPolicyListPDto GetAllArchivingPolicies(SkypeServerSettingsPDto skypeSettingsPDto);
        StatusPDto AddArchivingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ArchivingPolicyPDto inputPDto);
        StatusPDto UpdateArchivingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ArchivingPolicyPDto inputPDto);
        StatusPDto RemoveArchivingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name);

        PinPolicyListPDto GetAllPinPolicies(SkypeServerSettingsPDto skypeSettingsPDto);

        StatusPDto AddPinPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PinPolicyPDto inputPDto);

        StatusPDto UpdatePinPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PinPolicyPDto inputPDto);

        StatusPDto RemovePinPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name);

        /// <summary>
        /// PSTN usage has only this read, with no add, update or remove member.
        /// </summary>
        PstnUsageListPDto GetPstnUsage(SkypeServerSettingsPDto skypeSettingsPDto);

        LocationPolicyListPDto GetAllLocationPolicies(SkypeServerSettingsPDto skypeSettingsPDto);
        StatusPDto AddLocationPolicy(SkypeServerSettingsPDto skypeSettingsPDto, LocationPolicyPDto inputPDto);
        StatusPDto UpdateLocationPolicy(SkypeServerSettingsPDto skypeSettingsPDto, LocationPolicyPDto inputPDto);
        StatusPDto RemoveLocationPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name);

        ExternalAccessPolicyListPDto GetAllExternalAccessPolicies(SkypeServerSettingsPDto skypeSettingsPDto);

        StatusPDto AddExternalAccessPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ExternalAccessPolicyPDto inputPDto);

        StatusPDto UpdateExternalAccessPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ExternalAccessPolicyPDto inputPDto);

        StatusPDto RemoveExternalAccessPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name);

        VoicePolicyListPDto GetAllVoicePolicies(SkypeServerSettingsPDto skypeSettingsPDto);
        StatusPDto AddVoicePolicy(SkypeServerSettingsPDto skypeSettingsPDto, VoicePolicyPDto inputPDto);
        StatusPDto UpdateVoicePolicy(SkypeServerSettingsPDto skypeSettingsPDto, VoicePolicyPDto inputPDto);
        StatusPDto RemoveVoicePolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name);

        /// <summary>
        /// Meeting configurations follow the policy pattern, except that removal is keyed by a site
        /// name string and the read is GetMeetingConfigurations.
        /// </summary>
        StatusPDto AddMeetingConfiguration(SkypeServerSettingsPDto skypeSettingsPDto, MeetingConfigurationPDto inputPDto);

        StatusPDto UpdateMeetingConfiguration(SkypeServerSettingsPDto skypeSettingsPDto, MeetingConfigurationPDto inputPDto);

        StatusPDto RemoveMeetingConfiguration(SkypeServerSettingsPDto skypeSettingsPDto, string siteName);

        MeetingConfigurationListPDto GetMeetingConfigurations(SkypeServerSettingsPDto skypeSettingsPDto);
        /// <summary>
        /// Takes a pool name string next to the server settings and returns one
        /// SkypeRegistrarPoolSitePDto, unlike GetRegistrarPools, which returns the whole list.
        /// </summary>
        SkypeRegistrarPoolSitePDto GetRegistrarPoolSite(SkypeServerSettingsPDto skypeSettingsPDto, string poolName);
        StatusPDto UpdateWorkflowManager(SkypeWorkflowManagersSettingsPDto workflow);
        StatusPDto UpdateWorkflowMusicOnHoldSettings(SkypeWorkflowMusicOnHoldSettingsPDto workflow);
        /// <summary>
        /// Welcome message settings use WelcomeMessageSettingsPDto, without the Skype prefix, for
        /// both update and read.
        /// </summary>
        StatusPDto UpdateWorkflowWelcomeMessageSettings(WelcomeMessageSettingsPDto workflow);
        WelcomeMessageSettingsPDto GetWorkflowWelcomeMessageSettings(WelcomeMessageSettingsPDto workflow);
    }
}
