// The DNS agent's zone structure, mail records and DNSSEC (see Agents.cs for its zones and records).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.DnsServer;

namespace Agents
{
    public partial class DnsAgent
    {
        readonly Dictionary<string, DnsAdvEditorPDto> _soa = Names.Map<DnsAdvEditorPDto>();

        /// <summary>The zone's SOA values and all its records.</summary>
        public DnsAdvEditorPDto GetDnsZoneStructure(InputDnsPDto input)
        {
            if (!_zones.TryGetValue(input.DomainName ?? "", out var records))
                throw new InvalidOperationException("Zone " + input.DomainName + " does not exist");
            _soa.TryGetValue(input.DomainName, out var soa);
            return new DnsAdvEditorPDto { DomainName = input.DomainName, SoaAdminEmail = soa?.SoaAdminEmail, SoaSerial = soa?.SoaSerial ?? 1, SoaTtl = soa?.SoaTtl ?? 3600, Records = records.ToList() };
        }

        /// <summary>Replaces the zone's records and SOA values with the ones given; the serial goes up.</summary>
        public StatusPDto UpdateDnsZone(DnsAdvEditorPDto dnsManager)
        {
            if (!_zones.ContainsKey(dnsManager.DomainName ?? ""))
                return Program.Failed("Zone " + dnsManager.DomainName + " does not exist");
            _soa.TryGetValue(dnsManager.DomainName, out var old);
            _zones[dnsManager.DomainName] = (dnsManager.Records ?? new List<DnsServerPDto>())
                .Select(r => new DnsServerPDto { DomainName = dnsManager.DomainName, RecordName = r.RecordName, RecordType = r.RecordType, RecordData = r.RecordData, Ttl = r.Ttl }).ToList();
            _soa[dnsManager.DomainName] = new DnsAdvEditorPDto { SoaAdminEmail = dnsManager.SoaAdminEmail, SoaTtl = dnsManager.SoaTtl, SoaSerial = Math.Max(dnsManager.SoaSerial, old?.SoaSerial ?? 1) + 1 };
            return Program.Succeeded();
        }

        /// <summary>Adds the zone's MX record (RecordData names the mail host) and its mail A record.</summary>
        public StatusPDto CreateMailEntries(DnsServerPDto dnsManager)
        {
            var mx = CreateGeneralRecord(new DnsServerPDto { DomainName = dnsManager.DomainName, RecordName = "@", RecordType = "MX", RecordData = "mail." + dnsManager.DomainName, Ttl = dnsManager.Ttl });
            return mx.IsSucceed ? CreateGeneralRecord(new DnsServerPDto { DomainName = dnsManager.DomainName, RecordName = "mail", RecordType = "A", RecordData = dnsManager.RecordData, Ttl = dnsManager.Ttl }) : mx;
        }

        public StatusPDto DeleteMailEntries(DnsServerPDto dnsManager)
        {
            if (!_zones.TryGetValue(dnsManager.DomainName ?? "", out var records))
                return Program.Failed("Zone " + dnsManager.DomainName + " does not exist");
            records.RemoveAll(r => r.RecordType == "MX" || (r.RecordType == "A" && string.Equals(r.RecordName, "mail", StringComparison.OrdinalIgnoreCase)));
            return Program.Succeeded();
        }

        /// <summary>Signs the zone: adds its DNSKEY record; the DS key is the SHA-256 of the zone name and that key.</summary>
        public StatusPDto SignDnsZone(DnsSecServerPDto dnsSecManager)
        {
            if (!_zones.TryGetValue(dnsSecManager.DomainName ?? "", out var records))
                return Program.Failed("Zone " + dnsSecManager.DomainName + " does not exist");
            if (records.Any(r => r.RecordType == "DNSKEY"))
                return Program.Failed("Zone " + dnsSecManager.DomainName + " is already signed");
            // The key material is a random GUID in Base64, not a generated key, and no signature
            // records are added, whereas DNSSEC signing creates keys and signs the zone's record
            // sets.
            records.Add(new DnsServerPDto { DomainName = dnsSecManager.DomainName, RecordName = "@", RecordType = "DNSKEY", RecordData = "257 3 8 " + Convert.ToBase64String(Guid.NewGuid().ToByteArray()), Ttl = 3600 });
            return Program.Succeeded();
        }

        public DnsResultPDto GetDnsSecDSKey(DnsSecServerPDto dnsSecManager)
        {
            var key = _zones.TryGetValue(dnsSecManager.DomainName ?? "", out var records) ? records.FirstOrDefault(r => r.RecordType == "DNSKEY") : null;
            if (key == null)
                return new DnsResultPDto { IsExist = false };
            using (var sha = SHA256.Create())
            {
                // Hashes the lowercased name text joined to the record data string, whereas a
                // DNSSEC DS digest covers the owner name in wire form and the DNSKEY's binary
                // data, so this value will not match one from a real server.
                var digest = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(dnsSecManager.DomainName.ToLowerInvariant() + key.RecordData))).Replace("-", "");
                return new DnsResultPDto { IsExist = true, Records = new List<DnsServerPDto> { new DnsServerPDto { DomainName = dnsSecManager.DomainName, RecordName = "@", RecordType = "DS", RecordData = "2 8 2 " + digest, Ttl = key.Ttl } } };
            }
        }
    }
}
