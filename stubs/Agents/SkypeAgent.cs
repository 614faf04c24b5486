// The Skype for Business agent's policies, dial plans, federated and XMPP partner domains and response
// groups (see Program.cs): each kind is kept in memory by name, so what is added can be listed,
// changed and removed. The server's topology is the one server itself: its registrar pool, application service
// and site are named after the FQDN it is given (a Standard Edition server is its own pool).
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;

namespace Agents
{
    public partial class SkypeAgent
    {
        /// <summary>The items of one kind, by name.</summary>
        class Named<T>
        {
            readonly Dictionary<string, T> _items = Names.Map<T>();
            readonly string _kind;
            readonly Func<T, string> _name;

            public Named(string kind, Func<T, string> name)
            {
                _kind = kind;
                _name = name;
            }

            public List<T> All => _items.Values.ToList();

            public StatusPDto Add(T item)
            {
                var name = _name(item);
                if (string.IsNullOrEmpty(name) || _items.ContainsKey(name))
                    return Program.Failed(_kind + " " + name + " already exists or has no name");
                _items[name] = item;
                return Program.Succeeded();
            }

            public StatusPDto Update(T item)
            {
                var name = _name(item) ?? "";
                if (!_items.ContainsKey(name))
                    return Program.Failed(_kind + " " + name + " does not exist");
                _items[name] = item;
                return Program.Succeeded();
            }

            public StatusPDto Remove(string name) =>
                _items.Remove(name ?? "") ? Program.Succeeded() : Program.Failed(_kind + " " + name + " does not exist");
        }

        /// <summary>
        /// Each list starts empty and may be emptied by Remove. A Skype for Business deployment
        /// keeps a Global instance of these policies and settings: removing that instance resets it
        /// instead of deleting it.
        /// </summary>
        readonly Named<VoicePolicyPDto> _voicePolicies = new Named<VoicePolicyPDto>("Voice policy", p => p.Name);
        readonly Named<ConferencingPolicyPDto> _conferencingPolicies = new Named<ConferencingPolicyPDto>("Conferencing policy", p => p.Name);
        readonly Named<DialPlanPolicyPDto> _dialPlans = new Named<DialPlanPolicyPDto>("Dial plan", p => p.Name);
        readonly Named<ArchivingPolicyPDto> _archivingPolicies = new Named<ArchivingPolicyPDto>("Archiving policy", p => p.Name);
        readonly Named<ExternalAccessPolicyPDto> _externalAccessPolicies = new Named<ExternalAccessPolicyPDto>("External access policy", p => p.Name);
        readonly Named<LocationPolicyPDto> _locationPolicies = new Named<LocationPolicyPDto>("Location policy", p => p.Name);
        readonly Named<MobilityPolicyPDto> _mobilityPolicies = new Named<MobilityPolicyPDto>("Mobility policy", p => p.Name);
        readonly Named<PersistentChatPolicyPDto> _persistentChatPolicies = new Named<PersistentChatPolicyPDto>("Persistent chat policy", p => p.Name);
        readonly Named<MeetingConfigurationPDto> _meetingConfigurations = new Named<MeetingConfigurationPDto>("Meeting configuration", p => p.Name);
        readonly Named<SkypeFederatedDomainPDto> _federatedDomains = new Named<SkypeFederatedDomainPDto>("Federated domain", d => d.DomainName);
        readonly Named<SkypeResponseGroupPDto> _responseGroups = new Named<SkypeResponseGroupPDto>("Response group", g => g.Name);
        readonly Named<SkypeXmppFederatedDomainPDto> _xmppDomains = new Named<SkypeXmppFederatedDomainPDto>("XMPP partner", d => d.Domain);

        /// <summary>
        /// The server settings are ignored throughout this class, so every Skype server that is
        /// addressed shares the same lists.
        /// </summary>
        public VoicePolicyListPDto GetAllVoicePolicies(SkypeServerSettingsPDto skypeSettingsPDto) => new VoicePolicyListPDto { Policies = _voicePolicies.All };
        public StatusPDto AddVoicePolicy(SkypeServerSettingsPDto skypeSettingsPDto, VoicePolicyPDto inputPDto) => _voicePolicies.Add(inputPDto);
        public StatusPDto UpdateVoicePolicy(SkypeServerSettingsPDto skypeSettingsPDto, VoicePolicyPDto inputPDto) => _voicePolicies.Update(inputPDto);
        public StatusPDto RemoveVoicePolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name) => _voicePolicies.Remove(name);

        /// <summary>The PSTN usages are those the voice policies name.</summary>
        public PstnUsageListPDto GetPstnUsage(SkypeServerSettingsPDto skypeSettingsPDto) =>
            new PstnUsageListPDto { PstnUsages = _voicePolicies.All.SelectMany(p => p.PstnUsages ?? new List<string>()).Distinct(StringComparer.OrdinalIgnoreCase).ToList() };

        public ConferencingPolicyListPDto GetAllConferencingPolicies(SkypeServerSettingsPDto skypeSettingsPDto) => new ConferencingPolicyListPDto { Policies = _conferencingPolicies.All };
        public StatusPDto AddConferencingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ConferencingPolicyPDto inputPDto) => _conferencingPolicies.Add(inputPDto);
        public StatusPDto UpdateConferencingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ConferencingPolicyPDto inputPDto) => _conferencingPolicies.Update(inputPDto);
        public StatusPDto RemoveConferencingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name) => _conferencingPolicies.Remove(name);

        public DialPlanPolicyListPDto GetAllDialPlanPolicies(SkypeServerSettingsPDto settingsPDto) => new DialPlanPolicyListPDto { Policies = _dialPlans.All };
        public StatusPDto AddDialPlanPolicy(SkypeServerSettingsPDto settingsPDto, DialPlanPolicyPDto inputPDto) => _dialPlans.Add(inputPDto);
        public StatusPDto UpdateDialPlanPolicy(SkypeServerSettingsPDto settingsPDto, DialPlanPolicyPDto inputPDto) => _dialPlans.Update(inputPDto);
        public StatusPDto RemoveDialPlanPolicy(SkypeServerSettingsPDto settingsPDto, string name) => _dialPlans.Remove(name);

        public ArchivingPolicyListPDto GetAllArchivingPolicies(SkypeServerSettingsPDto skypeSettingsPDto) => new ArchivingPolicyListPDto { Policies = _archivingPolicies.All };
        public StatusPDto AddArchivingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ArchivingPolicyPDto inputPDto) => _archivingPolicies.Add(inputPDto);
        public StatusPDto UpdateArchivingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ArchivingPolicyPDto inputPDto) => _archivingPolicies.Update(inputPDto);
        public StatusPDto RemoveArchivingPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name) => _archivingPolicies.Remove(name);

        public ExternalAccessPolicyListPDto GetAllExternalAccessPolicies(SkypeServerSettingsPDto skypeSettingsPDto) => new ExternalAccessPolicyListPDto { Policies = _externalAccessPolicies.All };
        public StatusPDto AddExternalAccessPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ExternalAccessPolicyPDto inputPDto) => _externalAccessPolicies.Add(inputPDto);
        public StatusPDto UpdateExternalAccessPolicy(SkypeServerSettingsPDto skypeSettingsPDto, ExternalAccessPolicyPDto inputPDto) => _externalAccessPolicies.Update(inputPDto);
        public StatusPDto RemoveExternalAccessPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name) => _externalAccessPolicies.Remove(name);

        public LocationPolicyListPDto GetAllLocationPolicies(SkypeServerSettingsPDto skypeSettingsPDto) => new LocationPolicyListPDto { Policies = _locationPolicies.All };
        public StatusPDto AddLocationPolicy(SkypeServerSettingsPDto skypeSettingsPDto, LocationPolicyPDto inputPDto) => _locationPolicies.Add(inputPDto);
        public StatusPDto UpdateLocationPolicy(SkypeServerSettingsPDto skypeSettingsPDto, LocationPolicyPDto inputPDto) => _locationPolicies.Update(inputPDto);
        public StatusPDto RemoveLocationPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name) => _locationPolicies.Remove(name);

        public MobilityPolicyListPDto GetAllMobilityPolicies(SkypeServerSettingsPDto skypeSettingsPDto) => new MobilityPolicyListPDto { Policies = _mobilityPolicies.All };
        public StatusPDto AddMobilityPolicy(SkypeServerSettingsPDto skypeSettingsPDto, MobilityPolicyPDto inputPDto) => _mobilityPolicies.Add(inputPDto);
        public StatusPDto UpdateMobilityPolicy(SkypeServerSettingsPDto skypeSettingsPDto, MobilityPolicyPDto inputPDto) => _mobilityPolicies.Update(inputPDto);
        public StatusPDto RemoveMobilityPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name) => _mobilityPolicies.Remove(name);

        public PersistentChatPolicyListPDto GetAllPersistentChatPolicies(SkypeServerSettingsPDto skypeSettingsPDto) => new PersistentChatPolicyListPDto { Policies = _persistentChatPolicies.All };
        public StatusPDto AddPersistentChatPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PersistentChatPolicyPDto inputPDto) => _persistentChatPolicies.Add(inputPDto);
        public StatusPDto UpdatePersistentChatPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PersistentChatPolicyPDto inputPDto) => _persistentChatPolicies.Update(inputPDto);
        public StatusPDto RemovePersistentChatPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name) => _persistentChatPolicies.Remove(name);

        public MeetingConfigurationListPDto GetMeetingConfigurations(SkypeServerSettingsPDto skypeSettingsPDto) => new MeetingConfigurationListPDto { Policies = _meetingConfigurations.All };
        public StatusPDto AddMeetingConfiguration(SkypeServerSettingsPDto skypeSettingsPDto, MeetingConfigurationPDto inputPDto) => _meetingConfigurations.Add(inputPDto);
        public StatusPDto UpdateMeetingConfiguration(SkypeServerSettingsPDto skypeSettingsPDto, MeetingConfigurationPDto inputPDto) => _meetingConfigurations.Update(inputPDto);
        public StatusPDto RemoveMeetingConfiguration(SkypeServerSettingsPDto skypeSettingsPDto, string siteName) => _meetingConfigurations.Remove(siteName);

        public SkypeFederatedDomainListPDto GetFederatedSipDomains(SkypeServerSettingsPDto skypeSettingsPDto) => new SkypeFederatedDomainListPDto { Domains = _federatedDomains.All };
        public StatusPDto AddFederatedSipDomain(SkypeFederatedDomainPDto domain) => _federatedDomains.Add(domain);
        public StatusPDto DeleteFederatedSipDomain(SkypeFederatedDomainPDto domain) => _federatedDomains.Remove(domain.DomainName);

        public SkypeXmppFederatedDomainListPDto GetXmppFederatedDomains(SkypeServerSettingsPDto skypeSettingsPDto) => new SkypeXmppFederatedDomainListPDto { Domains = _xmppDomains.All };
        public StatusPDto AddXmppFederatedDomain(SkypeXmppFederatedDomainPDto domain) => _xmppDomains.Add(domain);
        public StatusPDto UpdateXmppFederatedDomain(SkypeXmppFederatedDomainPDto domain) => _xmppDomains.Update(domain);
        public StatusPDto DeleteXmppFederatedDomain(SkypeServerSettingsPDto skypeSettingsPDto, string domain) => _xmppDomains.Remove(domain);

        public SkypeRegistrarPoolListPDto GetRegistrarPools(SkypeServerSettingsPDto skypeSettingsPDto) =>
            new SkypeRegistrarPoolListPDto { Pools = new List<SkypeRegistrarPoolPDto> { new SkypeRegistrarPoolPDto { RegistrarServerId = 1, Identity = "Registrar:" + skypeSettingsPDto.SkypeFqdn } } };

        public SkypeApplicationServiceListPDto GetApplicationServices(SkypeServerSettingsPDto skypeSettingsPDto) =>
            new SkypeApplicationServiceListPDto { Services = new List<SkypeApplicationServicePDto> { new SkypeApplicationServicePDto { ApplicationServerServerId = 1, Identity = "ApplicationServer:" + skypeSettingsPDto.SkypeFqdn } } };

        /// <summary>
        /// The pool name is compared with ==, so it must match in case as well, whereas Skype for
        /// Business identities are matched regardless of case.
        /// </summary>
        public SkypeRegistrarPoolSitePDto GetRegistrarPoolSite(SkypeServerSettingsPDto skypeSettingsPDto, string poolName) =>
            poolName == "Registrar:" + skypeSettingsPDto.SkypeFqdn
                ? new SkypeRegistrarPoolSitePDto { SiteId = 1, SiteIdentity = "Site:" + skypeSettingsPDto.SkypeFqdn, SiteDisplayName = skypeSettingsPDto.SkypeFqdn }
                : throw new ArgumentException("Registrar pool " + poolName + " does not exist");

        /// <summary>The time zones of the machine the agent runs on.</summary>
        public SkypeTimeZoneListPDto GetTimeZones(SkypeServerSettingsPDto skypeSettingsPDto) =>
            new SkypeTimeZoneListPDto { TimeZones = TimeZoneInfo.GetSystemTimeZones().Select(z => z.Id).ToList() };

        public StatusPDto AddResponseGroup(SkypeResponseGroupPDto group) => _responseGroups.Add(group);
        public StatusPDto UpdateResponseGroup(SkypeResponseGroupPDto group) => _responseGroups.Update(group);
        public StatusPDto DeleteResponseGroup(SkypeResponseGroupPDto group) => _responseGroups.Remove(group.Name);

        public SkypeResponseGroupPDto GetResponseGroup(SkypeResponseGroupPDto group) =>
            _responseGroups.All.FirstOrDefault(g => string.Equals(g.Name, group.Name, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("Response group " + group.Name + " does not exist");
    }
}
