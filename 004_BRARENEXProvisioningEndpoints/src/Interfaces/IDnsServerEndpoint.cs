/*
 * Declares a disposable DNS server endpoint contract: ConnectTo takes a ServiceDetailDto, and most
 * zone, record and secondary-zone operations take one DnsServerPDto. Queries return DnsResultPDto
 * or DnsAdvEditorPDto, and changes return StatusPDto.
 */
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.DnsServer;
using System;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    public interface IDnsServerEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
        StatusPDto CheckConnectivity(SimpleDnsAuthenticationSettings input);
        StatusPDto CreateDnsZone(DnsServerPDto dnsManager);

        /// <summary>
        /// Takes DnsAdvEditorPDto, the type that GetDnsZoneStructure returns, so a zone structure
        /// can be read, edited and sent back.
        /// </summary>
        StatusPDto UpdateDnsZone(DnsAdvEditorPDto dnsManager);
        DnsAdvEditorPDto GetDnsZoneStructure(InputDnsPDto input);

        DnsResultPDto GetDnsZone(DnsServerPDto dnsManager);
        StatusPDto CreateZoneFromText(DnsServerPDto dnsManager);
        StatusPDto DeleteDnsZone(DnsServerPDto dnsManager);
        StatusPDto CreateMailEntries(DnsServerPDto dnsManager);
        StatusPDto DeleteMailEntries(DnsServerPDto dnsManager);
        StatusPDto UpdateDnsRecord(DnsServerPDto dnsManager);
        StatusPDto CreateDbEntries(DnsServerPDto dnsManager);
        StatusPDto DeleteDbEntries(DnsServerPDto dnsManager);
        StatusPDto UpdateDNSEntry(DnsServerPDto dnsManager);
        StatusPDto ChangeIp(DnsServerPDto dnsManager);
        /// <summary>
        /// Takes only a server type string rather than a zone DTO.
        /// </summary>
        StatusPDto RestartServer(string dnsServerType);
        StatusPDto ReloadZone(DnsServerPDto dnsManager);
        /// <summary>
        /// Both existence checks return DnsResultPDto, while the database endpoint's existence
        /// checks return StatusPDto.
        /// </summary>
        DnsResultPDto DnsZoneExists(DnsServerPDto dnsManager);
        DnsResultPDto DnsRecordExists(DnsServerPDto dnsManager);

        StatusPDto CreateGeneralRecord(DnsServerPDto dnsManager);

        StatusPDto CreateSecondaryZone(DnsServerPDto dnsManager);
        StatusPDto DeleteSecondaryZone(DnsServerPDto dnsManager);

        DnsServerSettingsPDto GetDnsServerInfo();
        StatusPDto SaveDnsServerSettings(DnsServerSettingsPDto dnsServerSettings);

        /// <summary>
        /// The DNSSEC members take DnsSecServerPDto instead of DnsServerPDto.
        /// </summary>
        StatusPDto SignDnsZone(DnsSecServerPDto dnsSecManager);
        StatusPDto UnSignDnsZone(DnsSecServerPDto dnsSecManager);
        DnsResultPDto GetDnsSecDSKey(DnsSecServerPDto dnsSecManager);
    }
}
