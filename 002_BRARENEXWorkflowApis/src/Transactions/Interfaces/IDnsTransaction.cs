/*
 * Declares DNS operations: reseller name server settings, zone existence checks, zone add, read,
 * update, delete and listing, mail records, IP changes, zone structure editing, connectivity tests
 * and DNSSEC. Zone add and delete take up to four server role DTOs, one for the zone's server and
 * three further DNS servers. Mail record lookups take a DnsServerPDto by ref, and
 * CreateMailEntries and DeleteMailEntries accept that same type.
 */
using BRARENEX.Common.Provisioning.Dtos.DnsServer;
using BRARENEX.Workflow.Apis.Models.Dns;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IDnsTransaction
    {
        ResellerDnsDto AddResellerNsSettings(ResellerDnsDto input);

        ResellerDnsDto GetResellerNsSettings(int ownerId);

        ResellerDnsDto UpdateResellerNsSettings(ResellerDnsDto input);

        StatusDto DeleteResellerNsSettings(int apiUserId, int resellerDnsId);


        DnsResultDto CheckDnsZoneExistence(int serverId, string dnsZoneName, DnsServerRole input);

        /// <summary>
        /// The mail and web flags and the mail server IP are optional, so a plain zone needs only
        /// the DTOs.
        /// </summary>
        DnsZoneDto AddDnsZone(DnsZoneDto input, ServerRoleDto serverRoleDetails, ServerRoleDto secondaryDnsServerDetails, ServerRoleDto thirdDnsServerDetails,
            ServerRoleDto fourthDnsServerDetails, bool mailEnabled = false, bool webEnabled = false, string mailServerIp = "");

        DnsZoneDto GetDnsZoneDetails(int dnsServerId);

        /// <summary>
        /// Looks up the zone file by owner and zone name and returns the update DTO that
        /// UpdateDnsZone also takes.
        /// </summary>
        UpdateDnsZoneDto GetDNsZoneFile(int ownerId, string dnsZoneName, ServerRoleDto serverRoleDetails);

        DnsZoneDto UpdateDnsZone(DnsZoneDto dnsZoneDetails, UpdateDnsZoneDto input, ServerRoleDto serverRoleDetails);

        StatusDto DeleteDnsZone(int apiUserId, DnsZoneDto dnsZoneDetails, ServerRoleDto serverRoleDetails, ServerRoleDto secondaryDnsServerDetails, ServerRoleDto thirdDnsServerDetails, ServerRoleDto fourthDnsServerDetails);

        DnsZonesDto ListAllDnsZones(DnsZoneSearchDto searchDto);


        /// <summary>
        /// dnsServerPDto is passed by ref, so the call can replace or fill it. spamexpertsMXRecords
        /// is optional.
        /// </summary>
        StatusDto LoadMailDnsRecords(int serverId, string domainName, string mailDomainIp, DnsServerRole dnsServerRoleDetails, ref DnsServerPDto dnsServerPDto, string spamexpertsMXRecords = "");

        DnsZoneDto CreateMailEntries(int serverId, DnsServerPDto dnsServerPDto);

        StatusDto DeleteMailEntries(int serverId, DnsServerPDto dnsServerPDto);

        StatusDto GetMxDnsRecords(string domainName, string dnsServerIp, DnsServerRole dnsServerRoleDetails, ref DnsServerPDto dnsServerPDto, string spamexpertsMXRecords = "");


        StatusDto ChangeIp(int serverId, DnsServerPDto inputPDto);

        /// <summary>
        /// skipZoneFileCreation is a short, and the secondary DNS servers are passed as one string.
        /// </summary>
        StatusDto CreateDnsZoneRbx(int serverId, short skipZoneFileCreation, bool ipBased, string dnsType, string dnsPath, string simpleDnsExePath,
            string domainName, string domainIpAddress, string secondaryDnsServers, string simpleDnsApiPath, string simpleDnsUserId,
            string simpleDnsUserPassword, string adminEmail);

        StatusDto IsdnsZoneNameAvailable(string dnsZoneName);

        /// <summary>
        /// Carries the new and the old IP, and whether the site is name-based.
        /// </summary>
        StatusDto UpdateDnsIp(int ownerId, int webserverId, int dnsServerId, string websiteName, string newIpAddress,
            string oldIpAddress, DnsServerRole dnsServerRoleSettings, bool nameBased);

        DnsAdvEditorDto GetDnsZoneStructure(int serverId, string dnsProvider, string zoneName, string dnsPath, string simpleDnsExePath,
            string simpleDnsApiPath, string simpleDnsUserId, string simpleDnsUserPassword);

        /// <summary>
        /// Takes the edited structure as a DnsAdvEditorDto, the type GetDnsZoneStructure returns.
        /// </summary>
        StatusDto UpdateZoneStructure(int zoneId, int serverId, int websiteId, string zoneName, string dnsPath, bool isNameBased,
            bool isDnsSecInstalled, string provider, string simpleDnsApiPath, string simpleDnsUserId, string simpleDnsUserPassword,
            DnsAdvEditorDto input);

        StatusDto TestConnectivity(int serverId, SimpleDnsAuthenticationSettingsDto input);

        /// <summary>
        /// The DNSSEC install and key lookup both take the zone detail and its server role DTO.
        /// </summary>
        StatusDto DnsZoneInstallDnsSec(DnsZoneDto dnsSecZoneDetail, ServerRoleDto serverRoleDetails);

        DnsSecServerDto DnsZoneGetDnsSecKey(DnsZoneDto dnsSecZoneDetail, ServerRoleDto serverRoleDetails);

        /// <summary>A DNS record a website is named by; the panel links no DNS record to a website, so null.</summary>
        DomainsDnsDto GetDomainsDns(int dnsId);
        /// <summary>The certificate request the website's web server makes for the common name.</summary>
        Models.Website.CsrResultDto GetCsrResultFromWsWillSubmitForm(string commonName, int userId);
    }
}
