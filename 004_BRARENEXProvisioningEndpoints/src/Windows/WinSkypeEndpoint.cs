/*
 * Forwards Skype for Business administration requests to a remote SkypeService client:
 * connectivity, SIP and XMPP domains, users, delegates, response groups and queues, workflows and
 * many policy families. ConnectTo is the only place the client is assigned, and every other method
 * uses it directly, so calling one first throws NullReferenceException. No method checks input,
 * catches an exception or changes a result. Most reads are scoped by a SkypeServerSettingsPDto,
 * and the policy families share one shape: get-all, add, update and remove. Dispose hands the
 * client to AgentConnection.Release.
 */
using System;
using System.ServiceModel;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Provisioning.Endpoints.SkypeService;
using BRARENEX.Provisioning.Endpoints.Interfaces;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Skype for Business endpoint: each operation calls the agent's ISkypeService.
    /// </summary>
    public class WinSkypeEndpoint : ISkypeEndpoint, IDisposable
    {
        /// <summary>
        /// The one client used by every method. It is set only in ConnectTo and is still set after
        /// Dispose.
        /// </summary>
        SkypeServiceClient _client;

        /// <summary>
        /// Opens the client to the agent at the address in serviceDetail, replacing a faulted or
        /// closed one.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // Reuses the current client while NeedsNew returns false, even when serviceDetail now
            // gives another address. "SkypeService" is passed to Address together with
            // serviceDetail.
            if (AgentConnection.NeedsNew(_client))
                _client = new SkypeServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "SkypeService"));
        }

        /// <summary>
        /// Sends the server settings and returns the client's StatusPDto; no exception from the
        /// call is caught here.
        /// </summary>
        public StatusPDto CheckConnectivity(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.CheckConnectivity(skypeSettingsPDto);
        }

        /// <summary>
        /// Takes the same settings DTO as CheckConnectivity and returns the client's pool list.
        /// </summary>
        public SkypeRegistrarPoolListPDto GetRegistrarPools(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetRegistrarPools(skypeSettingsPDto);
        }

        /// <summary>
        /// Adding and deleting a federated SIP domain both take SkypeFederatedDomainPDto, while the
        /// list call takes the server settings instead.
        /// </summary>
        public StatusPDto AddFederatedSipDomain(SkypeFederatedDomainPDto domain)
        {
            return _client.AddFederatedSipDomain(domain);
        }

        public StatusPDto DeleteFederatedSipDomain(SkypeFederatedDomainPDto domain)
        {
            return _client.DeleteFederatedSipDomain(domain);
        }

        public SkypeFederatedDomainListPDto GetFederatedSipDomains(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetFederatedSipDomains(skypeSettingsPDto);
        }

        /// <summary>
        /// AddSipDomain and AddSimpleUrl take the same SkypeSipDomainPDto but call separate client
        /// operations, so adding a domain here does not also add a simple URL.
        /// </summary>
        public StatusPDto AddSipDomain(SkypeSipDomainPDto domain)
        {
            return _client.AddSipDomain(domain);
        }

        public StatusPDto AddSimpleUrl(SkypeSipDomainPDto domain)
        {
            return _client.AddSimpleUrl(domain);
        }

        /// <summary>
        /// Likewise, DeleteSipDomain and RemoveSimpleUrl are separate calls, and nothing here runs
        /// one after the other.
        /// </summary>
        public StatusPDto DeleteSipDomain(SkypeSipDomainPDto domain)
        {
            return _client.DeleteSipDomain(domain);
        }

        public StatusPDto RemoveSimpleUrl(SkypeSipDomainPDto domain)
        {
            return _client.RemoveSimpleUrl(domain);
        }

        /// <summary>
        /// Reads user policies for the whole server; this is separate from the per-family policy
        /// lists further down.
        /// </summary>
        public SkypeUserPoliciesListPDto GetSkypeUserPolicies(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetSkypeUserPolicies(skypeSettingsPDto);
        }

        /// <summary>
        /// Adds a user from a SkypeUserAdvancedSettingsPDto, the same type that
        /// UpdateSkypeUserAdvancedSettings takes and GetSkypeUserAdvancedSettings returns.
        /// </summary>
        public StatusPDto AddSkypeUser(SkypeUserAdvancedSettingsPDto user)
        {
            return _client.AddSkypeUser(user);
        }

        public StatusPDto UpdateSkypeUserAdvancedSettings(SkypeUserAdvancedSettingsPDto user)
        {
            return _client.UpdateSkypeUserAdvancedSettings(user);
        }

        /// <summary>
        /// Delete takes the smaller SkypeUserPDto, which the two settings getters also use.
        /// </summary>
        public StatusPDto DeleteSkypeUser(SkypeUserPDto user)
        {
            return _client.DeleteSkypeUser(user);
        }

        /// <summary>
        /// Updates forwarding from its own DTO and returns a StatusPDto.
        /// GetSkypeUserForwardingSettings reads the same type back.
        /// </summary>
        public StatusPDto UpdateSkypeUserForwardingSettings(SkypeUserForwardingSettingsPDto user)
        {
            return _client.UpdateSkypeUserForwardingSettings(user);
        }

        /// <summary>
        /// Adding and removing delegates or team members returns the client's
        /// SkypeUserForwardingSettingsPDto, not a StatusPDto.
        /// </summary>
        public SkypeUserForwardingSettingsPDto AddSkypeUserDelegate(SkypeUserDelegatePDto delegateMember)
        {
            return _client.AddSkypeUserDelegate(delegateMember);
        }

        public SkypeUserForwardingSettingsPDto RemoveSkypeUserDelegate(SkypeUserDelegatePDto delegateMember)
        {
            return _client.RemoveSkypeUserDelegate(delegateMember);
        }

        public SkypeUserForwardingSettingsPDto AddSkypeUserTeamMember(SkypeUserTeamPDto teamMember)
        {
            return _client.AddSkypeUserTeamMember(teamMember);
        }

        public SkypeUserForwardingSettingsPDto RemoveSkypeUserTeamMember(SkypeUserTeamPDto teamMember)
        {
            return _client.RemoveSkypeUserTeamMember(teamMember);
        }

        /// <summary>
        /// Takes a SkypeUserStatusPDto, forwards it unchanged and returns the client's StatusPDto.
        /// </summary>
        public StatusPDto UpdateSkypeUserStatus(SkypeUserStatusPDto user)
        {
            return _client.UpdateSkypeUserStatus(user);
        }

        public SkypeUserAdvancedSettingsPDto GetSkypeUserAdvancedSettings(SkypeUserPDto user)
        {
            return _client.GetSkypeUserAdvancedSettings(user);
        }

        public SkypeUserForwardingSettingsPDto GetSkypeUserForwardingSettings(SkypeUserPDto user)
        {
            return _client.GetSkypeUserForwardingSettings(user);
        }

        /// <summary>
        /// Takes and returns the same list type. The returned list is whatever the client gives
        /// back, and nothing here compares it with the input.
        /// </summary>
        public SkypeBulkUsersListPDto GetBulkUserCreationFeasibility(SkypeBulkUsersListPDto bulkUsers)
        {
            return _client.GetBulkUserCreationFeasibility(bulkUsers);
        }

        /// <summary>
        /// Has the same shape as the feasibility check. Running that check first is up to the
        /// caller, since this method does not call it.
        /// </summary>
        public SkypeBulkUsersListPDto CreateBulkUsers(SkypeBulkUsersListPDto bulkUsers)
        {
            return _client.CreateBulkUsers(bulkUsers);
        }

        /// <summary>
        /// For response groups, add, delete and update return a StatusPDto, while GetResponseGroup
        /// takes a SkypeResponseGroupPDto and returns one from the client.
        /// </summary>
        public StatusPDto AddResponseGroup(SkypeResponseGroupPDto group)
        {
            return _client.AddResponseGroup(group);
        }

        public StatusPDto DeleteResponseGroup(SkypeResponseGroupPDto group)
        {
            return _client.DeleteResponseGroup(group);
        }

        public StatusPDto UpdateResponseGroup(SkypeResponseGroupPDto group)
        {
            return _client.UpdateResponseGroup(group);
        }

        public SkypeResponseGroupPDto GetResponseGroup(SkypeResponseGroupPDto group)
        {
            return _client.GetResponseGroup(group);
        }

        /// <summary>
        /// Scoped by server settings, like the pool and time zone lists.
        /// </summary>
        public SkypeApplicationServiceListPDto GetApplicationServices(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetApplicationServices(skypeSettingsPDto);
        }

        /// <summary>
        /// Response queues follow the same four-call shape as response groups, using
        /// SkypeResponseQueuePDto.
        /// </summary>
        public StatusPDto AddResponseQueue(SkypeResponseQueuePDto queue)
        {
            return _client.AddResponseQueue(queue);
        }

        public StatusPDto DeleteResponseQueue(SkypeResponseQueuePDto queue)
        {
            return _client.DeleteResponseQueue(queue);
        }

        public StatusPDto UpdateResponseQueue(SkypeResponseQueuePDto queue)
        {
            return _client.UpdateResponseQueue(queue);
        }

        public SkypeResponseQueuePDto GetResponseQueue(SkypeResponseQueuePDto queue)
        {
            return _client.GetResponseQueue(queue);
        }

        /// <summary>
        /// Time zones are read for the given server settings, and the client's list is returned
        /// unchanged.
        /// </summary>
        public SkypeTimeZoneListPDto GetTimeZones(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetTimeZones(skypeSettingsPDto);
        }

        /// <summary>
        /// Creation uses SkypeCreateWorkflowPDto, while the other workflow calls each have their
        /// own DTO type.
        /// </summary>
        public StatusPDto CreateWorkflow(SkypeCreateWorkflowPDto workflow)
        {
            return _client.CreateWorkflow(workflow);
        }

        /// <summary>
        /// The details and IVR getters take and return the same DTO type; the input is the only
        /// thing sent to the client.
        /// </summary>
        public SkypeWorkflowDetailsPDto GetWorkflowDetails(SkypeWorkflowDetailsPDto workflow)
        {
            return _client.GetWorkflowDetails(workflow);
        }

        public SkypeWorkflowIvrSettingsPDto GetWorkflowIvrSettings(SkypeWorkflowIvrSettingsPDto workflow)
        {
            return _client.GetWorkflowIvrSettings(workflow);
        }

        /// <summary>
        /// Status, anonymity and federation updates all take SkypeWorkflowStatusPDto and call three
        /// separate client operations.
        /// </summary>
        public StatusPDto UpdateWorkflowStatus(SkypeWorkflowStatusPDto workflow)
        {
            return _client.UpdateWorkflowStatus(workflow);
        }

        public StatusPDto UpdateWorkflowAnonymityStatus(SkypeWorkflowStatusPDto workflow)
        {
            return _client.UpdateWorkflowAnonymityStatus(workflow);
        }

        public StatusPDto UpdateWorkflowFederationStatus(SkypeWorkflowStatusPDto workflow)
        {
            return _client.UpdateWorkflowFederationStatus(workflow);
        }

        /// <summary>
        /// A user's telephony settings and policy settings are updated by separate calls, each with
        /// its own DTO.
        /// </summary>
        public StatusPDto UpdateSkypeUserTelephonySettings(SkypeUserTelephonySettingsPDto user)
        {
            return _client.UpdateSkypeUserTelephonySettings(user);
        }

        public StatusPDto UpdateSkypeUserPolicySettings(SkypeUserPolicySettingsPDto user)
        {
            return _client.UpdateSkypeUserPolicySettings(user);
        }

        /// <summary>
        /// Writes the IVR settings that GetWorkflowIvrSettings reads, using the same DTO type.
        /// </summary>
        public StatusPDto UpdateWorkflowIvrSettings(SkypeWorkflowIvrSettingsPDto workflow)
        {
            return _client.UpdateWorkflowIvrSettings(workflow);
        }

        public StatusPDto UpdateWorkflowGeneralSettings(SkypeWorkflowGeneralSettingsPDto workflow)
        {
            return _client.UpdateWorkflowGeneralSettings(workflow);
        }

        /// <summary>
        /// Deletion uses SkypeWorkflowDeletePDto, not the details DTO.
        /// </summary>
        public StatusPDto DeleteWorkflow(SkypeWorkflowDeletePDto workflow)
        {
            return _client.DeleteWorkflow(workflow);
        }

        /// <summary>
        /// Lists the users of one SIP domain and takes the same DTO as AddSipDomain.
        /// </summary>
        public SkypeAdvancedUsersListPDto GetSipDomainUsers(SkypeSipDomainPDto domain)
        {
            return _client.GetSipDomainUsers(domain);
        }

        /// <summary>
        /// Adding and updating an XMPP federated domain take the domain DTO, but deleting takes the
        /// server settings plus the domain name as a string.
        /// </summary>
        public StatusPDto AddXmppFederatedDomain(SkypeXmppFederatedDomainPDto domainPDto)
        {
            return _client.AddXmppFederatedDomain(domainPDto);
        }

        public StatusPDto UpdateXmppFederatedDomain(SkypeXmppFederatedDomainPDto domainPDto)
        {
            return _client.UpdateXmppFederatedDomain(domainPDto);
        }

        public StatusPDto DeleteXmppFederatedDomain(SkypeServerSettingsPDto skypeSettingsPDto, string domain)
        {
            return _client.DeleteXmppFederatedDomain(skypeSettingsPDto, domain);
        }

        public SkypeXmppFederatedDomainListPDto GetXmppFederatedDomains(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetXmppFederatedDomains(skypeSettingsPDto);
        }

        /// <summary>
        /// The PIN is set from a single DTO, while reading it needs the server settings and the
        /// user as a string.
        /// </summary>
        public StatusPDto UpdateSkypeUserPin(SkypeUserPinSettingPDto userPinSetting)
        {
            return _client.UpdateSkypeUserPin(userPinSetting);
        }

        public SkypeUserPinSettingPDto GetSkypeUserPinSettings(SkypeServerSettingsPDto serverSettingsPDto, string user)
        {
            return _client.GetSkypeUserPinSettings(serverSettingsPDto, user);
        }

        /// <summary>
        /// For dial plan policies, get-all takes only the server settings; add and update take the
        /// settings plus the policy DTO, and remove takes the settings plus the name string.
        /// </summary>
        public DialPlanPolicyListPDto GetAllDialPlanPolicies(SkypeServerSettingsPDto settingsPDto)
        {
            return _client.GetAllDialPlanPolicies(settingsPDto);
        }

        public StatusPDto AddDialPlanPolicy(SkypeServerSettingsPDto settingsPDto, DialPlanPolicyPDto inputPDto)
        {
            return _client.AddDialPlanPolicy(settingsPDto, inputPDto);
        }

        public StatusPDto UpdateDialPlanPolicy(SkypeServerSettingsPDto settingsPDto, DialPlanPolicyPDto inputPDto)
        {
            return _client.UpdateDialPlanPolicy(settingsPDto, inputPDto);
        }

        public StatusPDto RemoveDialPlanPolicy(SkypeServerSettingsPDto settingsPDto, string name)
        {
            return _client.RemoveDialPlanPolicy(settingsPDto, name);
        }

        /// <summary>
        /// Normalization rules are read per dial plan, named by string.
        /// </summary>
        public NormalizationRulesListPDto GetDialPlanPolicyNormalizationRules(SkypeServerSettingsPDto settingsPDto,string dialplanName)
        {
            return _client.GetDialPlanPolicyNormalizationRules(settingsPDto, dialplanName);
        }

        /// <summary>
        /// Takes the settings and a NormalizationRulesPDto. No dial plan name is passed, so
        /// anything identifying the plan must be carried inside that DTO.
        /// </summary>
        public StatusPDto UpdateDialPlanNormalizationRule(SkypeServerSettingsPDto settingsPDto, NormalizationRulesPDto inputPDto)
        {
            return _client.UpdateDialPlanNormalizationRule(settingsPDto, inputPDto);
        }

        /// <summary>
        /// Mobility policies follow the same get-all, add, update and remove shape as dial plans.
        /// </summary>
        public MobilityPolicyListPDto GetAllMobilityPolicies(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetAllMobilityPolicies(skypeSettingsPDto);
        }

        public StatusPDto AddMobilityPolicy(SkypeServerSettingsPDto skypeSettingsPDto, MobilityPolicyPDto inputPDto)
        {
            return _client.AddMobilityPolicy(skypeSettingsPDto, inputPDto);
        }

        /// <summary>
        /// The public name is UpdateMobiltyPolicy and it forwards to the client operation
        /// UpdateMobilityPolicy. The two spellings differ by one letter, so a search for one finds
        /// only that side.
        /// </summary>
        public StatusPDto UpdateMobiltyPolicy(SkypeServerSettingsPDto skypeSettingsPDto, MobilityPolicyPDto inputPDto)
        {
            return _client.UpdateMobilityPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto RemoveMobilityPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name)
        {
            return _client.RemoveMobilityPolicy(skypeSettingsPDto, name);
        }

        /// <summary>
        /// Conferencing policies use the same shape, with ConferencingPolicyPDto and removal by
        /// name.
        /// </summary>
        public ConferencingPolicyListPDto GetAllConferencingPolicies(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetAllConferencingPolicies(skypeSettingsPDto);
        }

        public StatusPDto AddConferencingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ConferencingPolicyPDto inputPDto)
        {
            return _client.AddConferencingPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto UpdateConferencingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ConferencingPolicyPDto inputPDto)
        {
            return _client.UpdateConferencingPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto RemoveConferencingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name)
        {
            return _client.RemoveConferencingPolicy(skypeSettingsPDto, name);
        }

        /// <summary>
        /// Persistent chat policies have the same shape; each call is a single forward with no
        /// checks on the name or DTO.
        /// </summary>
        public PersistentChatPolicyListPDto GetAllPersistentChatPolicies(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetAllPersistentChatPolicies(skypeSettingsPDto);
        }

        public StatusPDto AddPersistentChatPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PersistentChatPolicyPDto inputPDto)
        {
            return _client.AddPersistentChatPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto UpdatePersistentChatPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PersistentChatPolicyPDto inputPDto)
        {
            return _client.UpdatePersistentChatPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto RemovePersistentChatPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name)
        {
            return _client.RemovePersistentChatPolicy(skypeSettingsPDto, name);
        }

        /// <summary>
        /// Archiving policies follow the same four calls, and remove passes the name string
        /// straight through.
        /// </summary>
        public ArchivingPolicyListPDto GetAllArchivingPolicies(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetAllArchivingPolicies(skypeSettingsPDto);
        }

        public StatusPDto AddArchivingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ArchivingPolicyPDto inputPDto)
        {
            return _client.AddArchivingPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto UpdateArchivingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ArchivingPolicyPDto inputPDto)
        {
            return _client.UpdateArchivingPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto RemoveArchivingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name)
        {
            return _client.RemoveArchivingPolicy(skypeSettingsPDto, name);
        }

        /// <summary>
        /// PIN policies use the same shape, with PinPolicyPDto for add and update.
        /// </summary>
        public PinPolicyListPDto GetAllPinPolicies(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetAllPinPolicies(skypeSettingsPDto);
        }

        public StatusPDto AddPinPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PinPolicyPDto inputPDto)
        {
            return _client.AddPinPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto UpdatePinPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PinPolicyPDto inputPDto)
        {
            return _client.UpdatePinPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto RemovePinPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name)
        {
            return _client.RemovePinPolicy(skypeSettingsPDto, name);
        }

        /// <summary>
        /// Reads PSTN usages for the server. Unlike the policy families, there is no add, update or
        /// remove here.
        /// </summary>
        public PstnUsageListPDto GetPstnUsage(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetPstnUsage(skypeSettingsPDto);
        }

        /// <summary>
        /// Location policies follow the get-all, add, update and remove shape.
        /// </summary>
        public LocationPolicyListPDto GetAllLocationPolicies(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetAllLocationPolicies(skypeSettingsPDto);
        }

        public StatusPDto AddLocationPolicy(SkypeServerSettingsPDto skypeSettingsPDto, LocationPolicyPDto inputPDto)
        {
            return _client.AddLocationPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto UpdateLocationPolicy(SkypeServerSettingsPDto skypeSettingsPDto, LocationPolicyPDto inputPDto)
        {
            return _client.UpdateLocationPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto RemoveLocationPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name)
        {
            return _client.RemoveLocationPolicy(skypeSettingsPDto, name);
        }

        /// <summary>
        /// External access policies have the same shape.
        /// </summary>
        public ExternalAccessPolicyListPDto GetAllExternalAccessPolicies(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetAllExternalAccessPolicies(skypeSettingsPDto);
        }

        public StatusPDto AddExternalAccessPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ExternalAccessPolicyPDto inputPDto)
        {
            return _client.AddExternalAccessPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto UpdateExternalAccessPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ExternalAccessPolicyPDto inputPDto)
        {
            return _client.UpdateExternalAccessPolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto RemoveExternalAccessPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name)
        {
            return _client.RemoveExternalAccessPolicy(skypeSettingsPDto, name);
        }

        /// <summary>
        /// Voice policies have the same shape, with removal by name.
        /// </summary>
        public VoicePolicyListPDto GetAllVoicePolicies(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetAllVoicePolicies(skypeSettingsPDto);
        }

        public StatusPDto AddVoicePolicy(SkypeServerSettingsPDto skypeSettingsPDto, VoicePolicyPDto inputPDto)
        {
            return _client.AddVoicePolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto UpdateVoicePolicy(SkypeServerSettingsPDto skypeSettingsPDto, VoicePolicyPDto inputPDto)
        {
            return _client.UpdateVoicePolicy(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto RemoveVoicePolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name)
        {
            return _client.RemoveVoicePolicy(skypeSettingsPDto, name);
        }

        /// <summary>
        /// For meeting configurations, add and update take a MeetingConfigurationPDto, remove takes
        /// a site name rather than a policy name, and the list call comes last.
        /// </summary>
        public StatusPDto AddMeetingConfiguration(SkypeServerSettingsPDto skypeSettingsPDto, MeetingConfigurationPDto inputPDto)
        {
            return _client.AddMeetingConfiguration(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto UpdateMeetingConfiguration(SkypeServerSettingsPDto skypeSettingsPDto, MeetingConfigurationPDto inputPDto)
        {
            return _client.UpdateMeetingConfiguration(skypeSettingsPDto, inputPDto);
        }

        public StatusPDto RemoveMeetingConfiguration(SkypeServerSettingsPDto skypeSettingsPDto, string siteName)
        {
            return _client.RemoveMeetingConfiguration(skypeSettingsPDto, siteName);
        }

        public MeetingConfigurationListPDto GetMeetingConfigurations(SkypeServerSettingsPDto skypeSettingsPDto)
        {
            return _client.GetMeetingConfigurations(skypeSettingsPDto);
        }

        /// <summary>
        /// Reads the site of one registrar pool, named by string, under the given server settings.
        /// </summary>
        public SkypeRegistrarPoolSitePDto GetRegistrarPoolSite(SkypeServerSettingsPDto skypeSettingsPDto, string poolName)
        {
            return _client.GetRegistrarPoolSite(skypeSettingsPDto, poolName);
        }

        /// <summary>
        /// Managers, music on hold and the welcome message each have their own update call and DTO.
        /// </summary>
        public StatusPDto UpdateWorkflowManager(SkypeWorkflowManagersSettingsPDto workflow)
        {
            return _client.UpdateWorkflowManager(workflow);
        }

        public StatusPDto UpdateWorkflowMusicOnHoldSettings(SkypeWorkflowMusicOnHoldSettingsPDto workflow)
        {
            return _client.UpdateWorkflowMusicOnHoldSettings(workflow);
        }

        public StatusPDto UpdateWorkflowWelcomeMessageSettings(WelcomeMessageSettingsPDto workflow)
        {
            return _client.UpdateWorkflowWelcomeMessageSettings(workflow);
        }

        /// <summary>
        /// Reads with the same WelcomeMessageSettingsPDto type that the update above takes.
        /// </summary>
        public WelcomeMessageSettingsPDto GetWorkflowWelcomeMessageSettings(WelcomeMessageSettingsPDto workflow)
        {
            return _client.GetWorkflowWelcomeMessageSettings(workflow);
        }

        /// <summary>
        /// Passes the client to AgentConnection.Release; if ConnectTo never ran, that argument is
        /// null.
        /// </summary>
        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
