/*
 * Forwards requests to the agent through one DnsServerServiceClient held in _client: DNS zones,
 * records, mail and database entries, server restarts and DNSSEC signing. ConnectTo has to run
 * first; before it, _client is null and every forwarding call throws NullReferenceException.
 * Results come back exactly as the client returns them and no exception is caught, so agent errors
 * surface at the caller. UpdateDNSEntry, GetDnsServerInfo and SaveDnsServerSettings always throw
 * NotSupportedException without using the connection.
 */
using System;
using System.ServiceModel;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.DnsServer;
using BRARENEX.Provisioning.Endpoints.DnsServerService;
using BRARENEX.Provisioning.Endpoints.Interfaces;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// DNS endpoint for a Windows DNS server: each operation calls the agent's IDnsServerService.
    /// </summary>
    public class WinDnsServerEndpoint : IDnsServerEndpoint, IDisposable
    {
        /// <summary>
        /// Shared by every operation and replaced only inside ConnectTo; Dispose leaves the
        /// reference in place.
        /// </summary>
        DnsServerServiceClient _client;

        /// <summary>
        /// Opens the client to the agent at the address in serviceDetail, replacing a faulted or
        /// closed one.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // If NeedsNew returns false, serviceDetail is not read at all, so a changed address
            // takes effect only once the current client needs replacing.
            if (AgentConnection.NeedsNew(_client))
                _client = new DnsServerServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "DnsServerService"));
        }

        /// <summary>
        /// Unlike the other operations, the connectivity check takes
        /// SimpleDnsAuthenticationSettings rather than a DnsServerPDto.
        /// </summary>
        public StatusPDto CheckConnectivity(SimpleDnsAuthenticationSettings input)
        {
            return _client.CheckConnectivity(input);
        }

        public StatusPDto CreateDnsZone(DnsServerPDto dnsManager)
        {
            return _client.CreateDnsZone(dnsManager);
        }

        public StatusPDto UpdateDnsZone(DnsAdvEditorPDto dnsManager)
        {
            return _client.UpdateDnsZone(dnsManager);
        }

        /// <summary>
        /// GetDnsZoneStructure returns the same DnsAdvEditorPDto type that UpdateDnsZone accepts.
        /// </summary>
        public DnsAdvEditorPDto GetDnsZoneStructure(InputDnsPDto input)
        {
            return _client.GetDnsZoneStructure(input);
        }

        public DnsResultPDto GetDnsZone(DnsServerPDto dnsManager)
        {
            return _client.GetDnsZone(dnsManager);
        }

        public StatusPDto CreateZoneFromText(DnsServerPDto dnsManager)
        {
            return _client.CreateZoneFromText(dnsManager);
        }

        public StatusPDto DeleteDnsZone(DnsServerPDto dnsManager)
        {
            return _client.DeleteDnsZone(dnsManager);
        }

        public StatusPDto CreateMailEntries(DnsServerPDto dnsManager)
        {
            return _client.CreateMailEntries(dnsManager);
        }

        public StatusPDto DeleteMailEntries(DnsServerPDto dnsManager)
        {
            return _client.DeleteMailEntries(dnsManager);
        }

        public StatusPDto UpdateDnsRecord(DnsServerPDto dnsManager)
        {
            return _client.UpdateDnsRecord(dnsManager);
        }

        public StatusPDto CreateDbEntries(DnsServerPDto dnsManager)
        {
            return _client.CreateDbEntries(dnsManager);
        }

        public StatusPDto DeleteDbEntries(DnsServerPDto dnsManager)
        {
            return _client.DeleteDbEntries(dnsManager);
        }

        /// <summary>
        /// UpdateDNSEntry is refused, although UpdateDnsRecord, which takes the same DnsServerPDto,
        /// is forwarded.
        /// </summary>
        public StatusPDto UpdateDNSEntry(DnsServerPDto dnsManager)
        {
            throw new NotSupportedException("UpdateDNSEntry has no operation in the agent's DnsServerService contract");
        }

        public StatusPDto ChangeIp(DnsServerPDto dnsManager)
        {
            return _client.ChangeIp(dnsManager);
        }

        /// <summary>
        /// RestartServer sends only the server type string; no zone settings travel with it, and
        /// the string is not checked here.
        /// </summary>
        public StatusPDto RestartServer(string dnsServerType)
        {
            return _client.RestartServer(dnsServerType);
        }

        public StatusPDto ReloadZone(DnsServerPDto dnsManager)
        {
            return _client.ReloadZone(dnsManager);
        }

        /// <summary>
        /// The existence checks return DnsResultPDto, not StatusPDto, and are passed back
        /// uninterpreted.
        /// </summary>
        public DnsResultPDto DnsZoneExists(DnsServerPDto dnsManager)
        {
            return _client.DnsZoneExists(dnsManager);
        }

        public DnsResultPDto DnsRecordExists(DnsServerPDto dnsManager)
        {
            return _client.DnsRecordExists(dnsManager);
        }

        public StatusPDto CreateGeneralRecord(DnsServerPDto dnsManager)
        {
            return _client.CreateGeneralRecord(dnsManager);
        }

        public StatusPDto CreateSecondaryZone(DnsServerPDto dnsManager)
        {
            return _client.CreateSecondaryZone(dnsManager);
        }

        public StatusPDto DeleteSecondaryZone(DnsServerPDto dnsManager)
        {
            return _client.DeleteSecondaryZone(dnsManager);
        }

        public DnsServerSettingsPDto GetDnsServerInfo()
        {
            throw new NotSupportedException("GetDnsServerInfo has no operation in the agent's DnsServerService contract");
        }

        public StatusPDto SaveDnsServerSettings(DnsServerSettingsPDto dnsServerSettings)
        {
            throw new NotSupportedException("SaveDnsServerSettings has no operation in the agent's DnsServerService contract");
        }

        /// <summary>
        /// The three DNSSEC operations take DnsSecServerPDto; GetDnsSecDSKey returns a
        /// DnsResultPDto like the lookups above, while signing and unsigning return StatusPDto.
        /// </summary>
        public StatusPDto SignDnsZone(DnsSecServerPDto dnsSecManager)
        {
            return _client.SignDnsZone(dnsSecManager);
        }

        public StatusPDto UnSignDnsZone(DnsSecServerPDto dnsSecManager)
        {
            return _client.UnSignDnsZone(dnsSecManager);
        }

        public DnsResultPDto GetDnsSecDSKey(DnsSecServerPDto dnsSecManager)
        {
            return _client.GetDnsSecDSKey(dnsSecManager);
        }

        public void Dispose()
        {
            // Release gets _client as it stands, which is null if ConnectTo never ran.
            AgentConnection.Release(_client);
        }
    }
}
