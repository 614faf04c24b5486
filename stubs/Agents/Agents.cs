// The agents the stand-in models (see Program.cs): each keeps its objects in memory, keyed by name,
// so what is created can be listed, read, changed and deleted. A method here answers the contract
// operation of the same name and parameters; the dispatcher turns a thrown error into a SOAP fault.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Common.Provisioning.Dtos.DnsServer;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Common.Provisioning.Dtos.Skype;

namespace Agents
{
    static class Names
    {
        public static Dictionary<string, T> Map<T>() => new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>Organizations (OUs) and their user accounts.</summary>
    public partial class ActiveDirectoryAgent
    {
        class Account
        {
            public ActiveDirectoryUserPDto User;
            public ActiveDirectoryUserPropertiesPDto Properties;
        }

        readonly Dictionary<string, Dictionary<string, Account>> _organizations = Names.Map<Dictionary<string, Account>>();

        /// <summary>
        /// Always reports success without contacting any directory server, unlike a real
        /// connectivity check, which fails when the server cannot be reached.
        /// </summary>
        public StatusPDto CheckADConnectivity(ActiveDirectorySettingsPDto settings) => Program.Succeeded();

        public StatusPDto CreateActiveDirectoryOrganization(ActiveDirectoryOrganizationPDto orgInfo)
        {
            if (_organizations.ContainsKey(orgInfo.OrganizationName))
                return Program.Failed("Organization " + orgInfo.OrganizationName + " already exists");
            _organizations[orgInfo.OrganizationName] = Names.Map<Account>();
            return Program.Succeeded();
        }

        public StatusPDto CheckOrganizationExists(ActiveDirectoryOrganizationPDto organization) =>
            _organizations.ContainsKey(organization.OrganizationName) ? Program.Succeeded() : Program.Failed("Organization " + organization.OrganizationName + " does not exist");

        public StatusPDto DeleteActiveDirectoryOrganization(ActiveDirectoryOrganizationPDto organization) =>
            _organizations.Remove(organization.OrganizationName) && (_directories.Remove(organization.OrganizationName) || true) ? Program.Succeeded() : Program.Failed("Organization " + organization.OrganizationName + " does not exist");

        public ActiveDirectoryUserPDto CreateActiveDirectoryUser(ActiveDirectoryUserPDto adUser)
        {
            var users = Users(adUser.OrganizationName);
            if (users.ContainsKey(adUser.UserName))
                throw new InvalidOperationException("User " + adUser.UserName + " already exists");
            adUser.IsEnabled = true;
            users[adUser.UserName] = new Account
            {
                User = adUser,
                Properties = new ActiveDirectoryUserPropertiesPDto { OrganizationName = adUser.OrganizationName, UserName = adUser.UserName, FirstName = adUser.FirstName, LastName = adUser.LastName, DisplayName = adUser.DisplayName }
            };
            return Public(adUser);
        }

        public ActiveDirectoryUsersListPDto GetOrganizationUsers(ActiveDirectoryOrganizationPDto orgInfo) =>
            new ActiveDirectoryUsersListPDto { Users = Users(orgInfo.OrganizationName).Values.Select(a => Public(a.User)).ToList() };

        public ActiveDirectoryUserPropertiesPDto GetUserProperties(ActiveDirectoryUserPDto orgInfo) => Find(orgInfo.OrganizationName, orgInfo.UserName).Properties;

        public StatusPDto UpdateUserProperties(ActiveDirectoryUserPropertiesPDto orgInfo)
        {
            if (!TryFind(orgInfo.OrganizationName, orgInfo.UserName, out var account))
                return Program.Failed("User " + orgInfo.UserName + " does not exist");
            account.Properties = orgInfo;
            account.User.FirstName = orgInfo.FirstName;
            account.User.LastName = orgInfo.LastName;
            account.User.DisplayName = orgInfo.DisplayName;
            return Program.Succeeded();
        }

        /// <summary>
        /// Stores the password exactly as given, with no policy check, unlike Active Directory,
        /// which can refuse a password that breaks the domain's password policy.
        /// </summary>
        public StatusPDto SetUserPassword(ActiveDirectoryUserPDto orgInfo) => Change(orgInfo, a => a.User.Password = orgInfo.Password);
        public StatusPDto DisableUserAccount(ActiveDirectoryUserPDto adUser) => Change(adUser, a => a.User.IsEnabled = false);
        public StatusPDto EnableUserAccount(ActiveDirectoryUserPDto adUser) => Change(adUser, a => a.User.IsEnabled = true);

        public StatusPDto DeleteActiveDirectoryUser(ActiveDirectoryUserPDto userPDto) =>
            _organizations.TryGetValue(userPDto.OrganizationName, out var users) && users.Remove(userPDto.UserName) ? Program.Succeeded() : Program.Failed("User " + userPDto.UserName + " does not exist");

        StatusPDto Change(ActiveDirectoryUserPDto user, Action<Account> change)
        {
            if (!TryFind(user.OrganizationName, user.UserName, out var account))
                return Program.Failed("User " + user.UserName + " does not exist");
            change(account);
            return Program.Succeeded();
        }

        Dictionary<string, Account> Users(string organization) =>
            _organizations.TryGetValue(organization ?? "", out var users) ? users : throw new InvalidOperationException("Organization " + organization + " does not exist");

        bool TryFind(string organization, string userName, out Account account)
        {
            account = null;
            return _organizations.TryGetValue(organization ?? "", out var users) && users.TryGetValue(userName ?? "", out account);
        }

        Account Find(string organization, string userName) =>
            TryFind(organization, userName, out var account) ? account : throw new InvalidOperationException("User " + userName + " does not exist");

        // The password is kept but never handed back.
        static ActiveDirectoryUserPDto Public(ActiveDirectoryUserPDto u) => new ActiveDirectoryUserPDto
        {
            OrganizationName = u.OrganizationName, UserName = u.UserName, UserPrincipalName = u.UserPrincipalName,
            FirstName = u.FirstName, LastName = u.LastName, DisplayName = u.DisplayName, IsEnabled = u.IsEnabled
        };
    }

    /// <summary>Virtual organizations with their mail domains and mail contacts.</summary>
    public partial class ExchangeAgent
    {
        class Organization
        {
            public readonly HashSet<string> Domains = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, ExchGeneralPropertiesPDto> Contacts = Names.Map<ExchGeneralPropertiesPDto>();
        }

        readonly Dictionary<string, Organization> _organizations = Names.Map<Organization>();

        /// <summary>
        /// Always reports success without contacting any Exchange server, unlike a real
        /// connectivity check, which fails when the server cannot be reached.
        /// </summary>
        public StatusPDto CheckConnectivity(ExchangeSettingsPDto exchangeSettingsPDto) => Program.Succeeded();

        public StatusPDto CreateVirtualOrganization(ExchangeOrganizationPDto orgInfo)
        {
            if (_organizations.ContainsKey(orgInfo.OrganizationName))
                return Program.Failed("Organization " + orgInfo.OrganizationName + " already exists");
            _organizations[orgInfo.OrganizationName] = new Organization();
            return Program.Succeeded();
        }

        public StatusPDto CheckVirtualOrganizationExists(ExchangeOrganizationPDto orgInfo) =>
            _organizations.ContainsKey(orgInfo.OrganizationName) ? Program.Succeeded() : Program.Failed("Organization " + orgInfo.OrganizationName + " does not exist");

        public StatusPDto DeleteVirtualOrganization(ExchangeOrganizationPDto orgInfo) =>
            _organizations.Remove(orgInfo.OrganizationName) ? Program.Succeeded() : Program.Failed("Organization " + orgInfo.OrganizationName + " does not exist");

        public StatusPDto AddOrganizationMailDomain(ExchangeMailDomainPDto domainInfo)
        {
            if (!_organizations.TryGetValue(domainInfo.OrganizationName, out var org))
                return Program.Failed("Organization " + domainInfo.OrganizationName + " does not exist");
            return org.Domains.Add(domainInfo.DomainName) ? Program.Succeeded() : Program.Failed("Mail domain " + domainInfo.DomainName + " already exists");
        }

        public StatusPDto CheckMailDomainExists(ExchangeMailDomainPDto domainInfo) =>
            _organizations.TryGetValue(domainInfo.OrganizationName, out var org) && org.Domains.Contains(domainInfo.DomainName) ? Program.Succeeded() : Program.Failed("Mail domain " + domainInfo.DomainName + " does not exist");

        public StatusPDto DeleteOrganizationMailDomain(ExchangeMailDomainPDto domainInfo) =>
            _organizations.TryGetValue(domainInfo.OrganizationName, out var org) && org.Domains.Remove(domainInfo.DomainName) ? Program.Succeeded() : Program.Failed("Mail domain " + domainInfo.DomainName + " does not exist");

        public ExchGeneralPropertiesPDto CreateContact(ExchangeContactSettingPDto contactInfo)
        {
            var contacts = Contacts(contactInfo.OrganizationName);
            var identity = contactInfo.Identity ?? contactInfo.Alias ?? contactInfo.ExternalEmailAddress;
            if (string.IsNullOrEmpty(identity) || contacts.ContainsKey(identity))
                throw new InvalidOperationException("Contact " + identity + " already exists or has no name");
            var contact = new ExchGeneralPropertiesPDto { Identity = identity, DisplayName = contactInfo.DisplayName, Alias = contactInfo.Alias, EmailAddress = contactInfo.ExternalEmailAddress };
            contacts[identity] = contact;
            return contact;
        }

        public ExchangeContactsListPDto GetContacts(ExchangeContactSettingPDto contactInfo) =>
            new ExchangeContactsListPDto { Contacts = Contacts(contactInfo.OrganizationName).Values.ToList() };

        public ExchGeneralPropertiesPDto GetContactGeneralSettings(ExchangeContactSettingPDto contactInfo) =>
            Contacts(contactInfo.OrganizationName).TryGetValue(contactInfo.Identity ?? "", out var contact) ? contact : throw new InvalidOperationException("Contact " + contactInfo.Identity + " does not exist");

        public StatusPDto UpdateContactGeneralSettings(ExchangeContactSettingPDto contactInfo, ExchGeneralPropertiesPDto oProperties)
        {
            if (!_organizations.TryGetValue(contactInfo.OrganizationName, out var org) || !org.Contacts.ContainsKey(contactInfo.Identity ?? ""))
                return Program.Failed("Contact " + contactInfo.Identity + " does not exist");
            oProperties.Identity = contactInfo.Identity;
            org.Contacts[contactInfo.Identity] = oProperties;
            return Program.Succeeded();
        }

        public StatusPDto DeleteContact(ExchangeContactSettingPDto contactInfo) =>
            _organizations.TryGetValue(contactInfo.OrganizationName, out var org) && org.Contacts.Remove(contactInfo.Identity ?? "") ? Program.Succeeded() : Program.Failed("Contact " + contactInfo.Identity + " does not exist");

        Dictionary<string, ExchGeneralPropertiesPDto> Contacts(string organization) =>
            _organizations.TryGetValue(organization ?? "", out var org) ? org.Contacts : throw new InvalidOperationException("Organization " + organization + " does not exist");
    }

    /// <summary>DNS zones and their records.</summary>
    public partial class DnsAgent
    {
        readonly Dictionary<string, List<DnsServerPDto>> _zones = Names.Map<List<DnsServerPDto>>();

        /// <summary>
        /// Always reports success whatever the credentials, unlike a real check, which fails when
        /// the DNS server cannot be reached or refuses them.
        /// </summary>
        public StatusPDto CheckConnectivity(SimpleDnsAuthenticationSettings input) => Program.Succeeded();

        public StatusPDto CreateDnsZone(DnsServerPDto dnsManager)
        {
            if (string.IsNullOrEmpty(dnsManager.DomainName) || _zones.ContainsKey(dnsManager.DomainName))
                return Program.Failed("Zone " + dnsManager.DomainName + " already exists or has no name");
            _zones[dnsManager.DomainName] = new List<DnsServerPDto>();
            return Program.Succeeded();
        }

        public DnsResultPDto DnsZoneExists(DnsServerPDto dnsManager) => new DnsResultPDto { IsExist = _zones.ContainsKey(dnsManager.DomainName ?? "") };

        public DnsResultPDto GetDnsZone(DnsServerPDto dnsManager) =>
            _zones.TryGetValue(dnsManager.DomainName ?? "", out var records) ? new DnsResultPDto { IsExist = true, Records = records.ToList() } : new DnsResultPDto { IsExist = false };

        public StatusPDto DeleteDnsZone(DnsServerPDto dnsManager) =>
            _zones.Remove(dnsManager.DomainName ?? "") ? Program.Succeeded() : Program.Failed("Zone " + dnsManager.DomainName + " does not exist");

        public StatusPDto CreateGeneralRecord(DnsServerPDto dnsManager)
        {
            if (!_zones.TryGetValue(dnsManager.DomainName ?? "", out var records))
                return Program.Failed("Zone " + dnsManager.DomainName + " does not exist");
            if (Matching(records, dnsManager, dnsManager.RecordData).Any())
                return Program.Failed("Record " + dnsManager.RecordName + " already exists");
            records.Add(new DnsServerPDto { DomainName = dnsManager.DomainName, RecordName = dnsManager.RecordName, RecordType = dnsManager.RecordType, RecordData = dnsManager.RecordData, Ttl = dnsManager.Ttl });
            return Program.Succeeded();
        }

        public DnsResultPDto DnsRecordExists(DnsServerPDto dnsManager)
        {
            var found = _zones.TryGetValue(dnsManager.DomainName ?? "", out var records) ? Matching(records, dnsManager, dnsManager.RecordData).ToList() : new List<DnsServerPDto>();
            return new DnsResultPDto { IsExist = found.Count > 0, Records = found };
        }

        /// <summary>Changes the record of that name and type whose data is OldRecordData.</summary>
        public StatusPDto UpdateDnsRecord(DnsServerPDto dnsManager)
        {
            var record = _zones.TryGetValue(dnsManager.DomainName ?? "", out var records) ? Matching(records, dnsManager, dnsManager.OldRecordData).FirstOrDefault() : null;
            if (record == null)
                return Program.Failed("Record " + dnsManager.RecordName + " does not exist");
            record.RecordData = dnsManager.RecordData;
            record.Ttl = dnsManager.Ttl;
            return Program.Succeeded();
        }

        static IEnumerable<DnsServerPDto> Matching(List<DnsServerPDto> records, DnsServerPDto key, string data) =>
            records.Where(r => string.Equals(r.RecordName, key.RecordName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(r.RecordType, key.RecordType, StringComparison.OrdinalIgnoreCase)
                && (data == null || r.RecordData == data));
    }

    /// <summary>PIN policies of the Skype for Business server.</summary>
    public partial class SkypeAgent
    {
        readonly Dictionary<string, PinPolicyPDto> _pinPolicies = Names.Map<PinPolicyPDto>();

        /// <summary>
        /// Always reports success without contacting any server, unlike a real connectivity check,
        /// which fails when the server cannot be reached.
        /// </summary>
        public StatusPDto CheckConnectivity(SkypeServerSettingsPDto skypeSettingsPDto) => Program.Succeeded();

        public PinPolicyListPDto GetAllPinPolicies(SkypeServerSettingsPDto skypeSettingsPDto) => new PinPolicyListPDto { Policies = _pinPolicies.Values.ToList() };

        public StatusPDto AddPinPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PinPolicyPDto inputPDto)
        {
            if (string.IsNullOrEmpty(inputPDto.Name) || _pinPolicies.ContainsKey(inputPDto.Name))
                return Program.Failed("PIN policy " + inputPDto.Name + " already exists or has no name");
            _pinPolicies[inputPDto.Name] = inputPDto;
            return Program.Succeeded();
        }

        public StatusPDto UpdatePinPolicy(SkypeServerSettingsPDto skypeSettingsPDto, PinPolicyPDto inputPDto)
        {
            if (!_pinPolicies.ContainsKey(inputPDto.Name ?? ""))
                return Program.Failed("PIN policy " + inputPDto.Name + " does not exist");
            _pinPolicies[inputPDto.Name] = inputPDto;
            return Program.Succeeded();
        }

        public StatusPDto RemovePinPolicy(SkypeServerSettingsPDto skypeSettingsPDto, string name) =>
            _pinPolicies.Remove(name ?? "") ? Program.Succeeded() : Program.Failed("PIN policy " + name + " does not exist");
    }
}
