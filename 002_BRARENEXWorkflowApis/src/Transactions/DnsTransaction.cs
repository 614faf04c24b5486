/*
 * Manages DNS zones across a primary DNS server agent, optional secondary agents and the DnsZone
 * table, plus one reseller name server settings row per owner. Each server call opens an endpoint
 * from Endpoints for a server id and disposes it when that call ends. Database work runs inside a
 * UnitOfWorkScope that is completed only on the success path, so an early return leaves it
 * uncommitted. Zone creation and deletion act on the primary server first, then on the
 * secondaries, and touch the DnsZone table last. Zone records travel as DnsServerPDto values,
 * either as plain "name ttl type data" text or as editor parameters split into preference, weight,
 * port and value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.DnsServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Dns;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// DNS zones (DnsZone rows) kept on the DNS server of a configured role, and the reseller name
    /// server settings (ResellerDns rows); the zones and records themselves live on the DNS server
    /// and are read and written through its agent (IDnsServerEndpoint).
    /// </summary>
    public partial class DnsTransaction : HostingTransactionBase, IDnsTransaction
    {
        public DnsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Reseller name servers

        /// <summary>
        /// Keeps at most one settings row per OwnerId: an existing row for the owner returns 409
        /// without writing. The new row gets its name servers and host master address through Copy.
        /// The returned DTO is rebuilt from the saved row, so it carries the new Id.
        /// </summary>
        public ResellerDnsDto AddResellerNsSettings(ResellerDnsDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var settings = new UnitOfWork().Repository<ResellerDns>();
                if (settings.Any(x => x.OwnerId == input.OwnerId))
                {
                    return Status(input, HttpStatusCode.Conflict, "reseller DNS settings already exist");
                }
                var row = settings.Add(Copy(input, new ResellerDns { OwnerId = input.OwnerId, CreatedBy = input.ApiUserId }));
                scope.Complete();
                return Status(ToDto(row), HttpStatusCode.Created, "reseller DNS settings saved");
            }
        }

        /// <summary>
        /// Returns null, not an error status, when the owner has no row; AddDnsZone relies on this
        /// and then adds no NS records.
        /// </summary>
        public ResellerDnsDto GetResellerNsSettings(int ownerId)
        {
            var row = new UnitOfWork().Repository<ResellerDns>().FirstOrDefault(x => x.OwnerId == ownerId);
            return row == null ? null : Status(ToDto(row), HttpStatusCode.OK, null);
        }

        /// <summary>
        /// The row is found by OwnerId, so the input's ResellerDnsId does not pick it. Only the
        /// fields set in Copy change; OwnerId and CreatedBy stay as saved.
        /// </summary>
        public ResellerDnsDto UpdateResellerNsSettings(ResellerDnsDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var settings = new UnitOfWork().Repository<ResellerDns>();
                var row = settings.FirstOrDefault(x => x.OwnerId == input.OwnerId);
                if (row == null)
                {
                    return Status(input, HttpStatusCode.NotFound, "reseller DNS settings not found");
                }
                settings.Update(Copy(input, row));
                scope.Complete();
                return Status(ToDto(row), HttpStatusCode.OK, "reseller DNS settings saved");
            }
        }

        /// <summary>
        /// Deletes by the row's own Id rather than by owner; a missing row returns 404 and nothing
        /// is written.
        /// </summary>
        public StatusDto DeleteResellerNsSettings(int apiUserId, int resellerDnsId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var settings = new UnitOfWork().Repository<ResellerDns>();
                var row = settings.FirstOrDefault(x => x.Id == resellerDnsId);
                if (row == null)
                {
                    return Status(HttpStatusCode.NotFound, "reseller DNS settings not found");
                }
                settings.Delete(row);
                scope.Complete();
                return Status(HttpStatusCode.OK, "reseller DNS settings deleted");
            }
        }

        /// <summary>
        /// Shared by add and update. It overwrites the four name servers and the host master
        /// address, null values included, and returns the same row so it can be passed straight to
        /// Add or Update.
        /// </summary>
        static ResellerDns Copy(ResellerDnsDto input, ResellerDns row)
        {
            row.PNameServer = input.PNameServer;
            row.SNameServer = input.SNameServer;
            row.TNameServer = input.TNameServer;
            row.FNameServer = input.FNameServer;
            row.HostMasterEmail = input.HostMasterEmail;
            return row;
        }

        static ResellerDnsDto ToDto(ResellerDns x) => new ResellerDnsDto
        {
            ResellerDnsId = x.Id, OwnerId = x.OwnerId, PNameServer = x.PNameServer, SNameServer = x.SNameServer, TNameServer = x.TNameServer,
            FNameServer = x.FNameServer, HostMasterEmail = x.HostMasterEmail
        };

        #endregion

        #region Zones

        /// <summary>
        /// Exists is false both when the agent reports no zone and when it returns nothing, so a
        /// failed call looks the same as a missing zone; the status is 200 in both cases.
        /// </summary>
        public DnsResultDto CheckDnsZoneExistence(int serverId, string dnsZoneName, DnsServerRole input)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverId))
            {
                var result = endpoint.DnsZoneExists(new DnsServerPDto { DomainName = dnsZoneName });
                return Status(new DnsResultDto { Exists = result != null && result.IsExist }, HttpStatusCode.OK, null);
            }
        }

        /// <summary>
        /// Creates the zone on the server of the primary role, with the name servers of the owner's
        /// reseller settings, A records of the zone and www at IpAddress (webEnabled or an address
        /// given) and the mail records at mailServerIp (mailEnabled); then records it.
        /// </summary>
        public DnsZoneDto AddDnsZone(DnsZoneDto input, ServerRoleDto serverRoleDetails, ServerRoleDto secondaryDnsServerDetails, ServerRoleDto thirdDnsServerDetails,
            ServerRoleDto fourthDnsServerDetails, bool mailEnabled = false, bool webEnabled = false, string mailServerIp = "")
        {
            // The scope wraps the whole method, but only the DnsZone row at the end is written
            // through it; the agent calls in between do not go through it.
            using (var scope = new UnitOfWorkScope())
            {
                // The name must be free across all owners, because IsdnsZoneNameAvailable matches
                // the exact name in every DnsZone row.
                if (!IsdnsZoneNameAvailable(input.DnsZoneName).Success)
                {
                    return Status(input, HttpStatusCode.Conflict, "DNS zone " + input.DnsZoneName + " already exists");
                }
                var records = new List<DnsServerPDto>();
                var reseller = GetResellerNsSettings(input.OwnerId);
                // NS records follow the reseller order: primary, secondary, third, fourth, with
                // empty entries skipped. With no reseller row every entry is null, so no NS record
                // is added. Example: P "ns1.example.net" and S "ns2.example.net", with T and F
                // empty, give two NS records at "@".
                foreach (var nameServer in new[] { reseller?.PNameServer, reseller?.SNameServer, reseller?.TNameServer, reseller?.FNameServer }.Where(x => !string.IsNullOrEmpty(x)))
                {
                    records.Add(new DnsServerPDto { RecordName = "@", RecordType = "NS", RecordData = nameServer });
                }
                // The "@" and "www" A records are added when an address is given or webEnabled is
                // set; both use input.IpAddress as their data.
                if (!string.IsNullOrEmpty(input.IpAddress) || webEnabled)
                {
                    records.Add(new DnsServerPDto { RecordName = "@", RecordType = "A", RecordData = input.IpAddress });
                    records.Add(new DnsServerPDto { RecordName = "www", RecordType = "A", RecordData = input.IpAddress });
                }
                using (var endpoint = Endpoints.GetDnsServerEndpoint(serverRoleDetails.ServerId))
                {
                    // Records are queued beforehand because they can only be added once
                    // CreateDnsZone succeeds. A failed or empty reply returns here, before any
                    // records, secondaries or database row are created.
                    var created = endpoint.CreateDnsZone(new DnsServerPDto { DomainName = input.DnsZoneName, RecordData = input.IpAddress, Ttl = 3600 });
                    if (created == null || !created.IsSucceed)
                    {
                        return FromAgent(input, created, "DNS zone not created");
                    }
                    // Each queued record gets the zone name and a 3600 second TTL here. The
                    // results of CreateGeneralRecord are not checked, so one refused record does
                    // not stop the rest.
                    foreach (var record in records)
                    {
                        record.DomainName = input.DnsZoneName;
                        record.Ttl = 3600;
                        endpoint.CreateGeneralRecord(record);
                    }
                    if (mailEnabled)
                    {
                        // The mail records point at mailServerIp, which is an empty string when
                        // the caller passes none.
                        endpoint.CreateMailEntries(new DnsServerPDto { DomainName = input.DnsZoneName, RecordData = mailServerIp, Ttl = 3600 });
                    }
                }
                // Every non-null secondary role gets a secondary copy of the zone on its own
                // server, each through a separate endpoint; their replies are not checked.
                foreach (var secondary in new[] { secondaryDnsServerDetails, thirdDnsServerDetails, fourthDnsServerDetails }.Where(x => x != null))
                {
                    using (var endpoint = Endpoints.GetDnsServerEndpoint(secondary.ServerId))
                    {
                        endpoint.CreateSecondaryZone(new DnsServerPDto { DomainName = input.DnsZoneName });
                    }
                }
                // The row records the primary role's server id and role id; CreatedDate uses local
                // time.
                var zone = new UnitOfWork().Repository<DnsZone>().Add(new DnsZone
                {
                    DnsZoneName = input.DnsZoneName,
                    ServerId = serverRoleDetails.ServerId,
                    ServerRoleId = serverRoleDetails.Id,
                    OwnerId = input.OwnerId,
                    WebsiteId = input.WebsiteId,
                    IpAddress = input.IpAddress,
                    CreatedBy = input.ApiUserId,
                    CreatedDate = DateTime.Now
                });
                scope.Complete();
                return Status(ToDto(zone), HttpStatusCode.Created, "DNS zone created");
            }
        }

        /// <summary>The zone of that id (the parameter is the zone's id), or null.</summary>
        public DnsZoneDto GetDnsZoneDetails(int dnsServerId)
        {
            // Looks up by DnsZone.Id; ToDto also resolves the server and owner names for the
            // result.
            var zone = new UnitOfWork().Repository<DnsZone>().FirstOrDefault(x => x.Id == dnsServerId);
            return zone == null ? null : Status(ToDto(zone), HttpStatusCode.OK, null);
        }

        /// <summary>The zone as zone-file text: one "name ttl type data" line a record.</summary>
        public UpdateDnsZoneDto GetDNsZoneFile(int ownerId, string dnsZoneName, ServerRoleDto serverRoleDetails)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverRoleDetails.ServerId))
            {
                // Reads the live records from the server, not from the database, so the text
                // reflects what the DNS server holds.
                var zone = endpoint.GetDnsZone(new DnsServerPDto { DomainName = dnsZoneName });
                if (zone == null || !zone.IsExist)
                {
                    return Status(new UpdateDnsZoneDto(), HttpStatusCode.NotFound, "DNS zone not found on the server");
                }
                var text = new StringBuilder();
                foreach (var record in zone.Records ?? new List<DnsServerPDto>())
                {
                    text.Append(record.RecordName).Append(' ').Append(record.Ttl).Append(' ').Append(record.RecordType).Append(' ').Append(record.RecordData).Append('\n');
                }
                return Status(new UpdateDnsZoneDto { ZoneSettings = text.ToString() }, HttpStatusCode.OK, null);
            }
        }

        /// <summary>Replaces the zone's records with the zone-file text of the input (see GetDNsZoneFile).</summary>
        public DnsZoneDto UpdateDnsZone(DnsZoneDto dnsZoneDetails, UpdateDnsZoneDto input, ServerRoleDto serverRoleDetails)
        {
            var records = new List<DnsServerPDto>();
            // Lines are trimmed, and blank lines and lines starting with ";" are skipped, so the
            // text can contain comment lines.
            foreach (var line in (input.ZoneSettings ?? "").Split('\n').Select(x => x.Trim()).Where(x => x.Length > 0 && !x.StartsWith(";")))
            {
                // Splitting into at most four parts keeps spaces inside the data. "@ 3600 mx 10
                // mail.example.com" gives name "@", TTL 3600, type "MX" after upper-casing, and
                // data "10 mail.example.com".
                var parts = line.Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
                int ttl;
                if (parts.Length < 4 || !int.TryParse(parts[1], out ttl))
                {
                    return Status(dnsZoneDetails, HttpStatusCode.BadRequest, "not a record line (name ttl type data): " + line);
                }
                records.Add(new DnsServerPDto { RecordName = parts[0], Ttl = ttl, RecordType = parts[2].ToUpperInvariant(), RecordData = parts[3] });
            }
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverRoleDetails.ServerId))
            {
                // The parsed list is sent as the zone's content in a single UpdateDnsZone call;
                // the database row is not changed.
                return FromAgent(dnsZoneDetails, endpoint.UpdateDnsZone(new DnsAdvEditorPDto { DomainName = dnsZoneDetails.DnsZoneName, Records = records }), "DNS zone updated");
            }
        }

        public StatusDto DeleteDnsZone(int apiUserId, DnsZoneDto dnsZoneDetails, ServerRoleDto serverRoleDetails, ServerRoleDto secondaryDnsServerDetails, ServerRoleDto thirdDnsServerDetails, ServerRoleDto fourthDnsServerDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var zones = new UnitOfWork().Repository<DnsZone>();
                // The row is looked up by the DTO's DnsZoneId, but the server calls use the name
                // stored in that row.
                var zone = zones.FirstOrDefault(x => x.Id == dnsZoneDetails.DnsZoneId);
                if (zone == null)
                {
                    return Status(HttpStatusCode.NotFound, "DNS zone not found");
                }
                using (var endpoint = Endpoints.GetDnsServerEndpoint(serverRoleDetails.ServerId))
                {
                    // The primary server must confirm the delete before anything else happens. On
                    // failure the secondaries and the database row are left as they are.
                    var deleted = endpoint.DeleteDnsZone(new DnsServerPDto { DomainName = zone.DnsZoneName });
                    if (deleted == null || !deleted.IsSucceed)
                    {
                        return FromAgent(new StatusDto(), deleted, "DNS zone not deleted");
                    }
                }
                // Secondary removals are not checked; the row is deleted after all of them have
                // been attempted.
                foreach (var secondary in new[] { secondaryDnsServerDetails, thirdDnsServerDetails, fourthDnsServerDetails }.Where(x => x != null))
                {
                    using (var endpoint = Endpoints.GetDnsServerEndpoint(secondary.ServerId))
                    {
                        endpoint.DeleteSecondaryZone(new DnsServerPDto { DomainName = zone.DnsZoneName });
                    }
                }
                zones.Delete(zone);
                scope.Complete();
                return Status(HttpStatusCode.OK, "DNS zone deleted");
            }
        }

        public DnsZonesDto ListAllDnsZones(DnsZoneSearchDto searchDto)
        {
            // A null search behaves as an empty one, which applies no filters.
            searchDto = searchDto ?? new DnsZoneSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                IQueryable<DnsZone> query = new UnitOfWork().Repository<DnsZone>();
                // Each filter applies only when it is set: ids must be above 0, and a non-empty
                // name matches as a substring of the zone name.
                if (searchDto.OwnerId > 0) query = query.Where(x => x.OwnerId == searchDto.OwnerId);
                if (searchDto.WebsiteId > 0) query = query.Where(x => x.WebsiteId == searchDto.WebsiteId);
                if (!string.IsNullOrEmpty(searchDto.DnsZoneName)) query = query.Where(x => x.DnsZoneName.Contains(searchDto.DnsZoneName));
                // The total counts every match before paging, so TotalRecords can be larger than
                // the page.
                var total = query.Count();
                // Ordering by name gives paging a stable order. The page is materialized with
                // ToList before ToDto runs, so ToDto's name lookups happen in memory, one row at a
                // time.
                var zones = Page(query.OrderBy(x => x.DnsZoneName), searchDto).ToList().Select(ToDto).ToList();
                scope.Complete();
                return Status(new DnsZonesDto { DnsZones = zones, TotalRecords = total }, HttpStatusCode.OK, null);
            }
        }

        /// <summary>
        /// Matches the exact name over all DnsZone rows: a taken name gives 409 and a free one
        /// gives 200.
        /// </summary>
        public StatusDto IsdnsZoneNameAvailable(string dnsZoneName) =>
            new UnitOfWork().Repository<DnsZone>().Any(x => x.DnsZoneName == dnsZoneName)
                ? Status(HttpStatusCode.Conflict, "DNS zone name already in use") : Status(HttpStatusCode.OK, "DNS zone name available");

        /// <summary>
        /// MasterUserId repeats OwnerId. The server and owner names come from ServerName and
        /// UserName for each converted row.
        /// </summary>
        DnsZoneDto ToDto(DnsZone x) => new DnsZoneDto
        {
            DnsZoneId = x.Id, DnsZoneName = x.DnsZoneName, ServerId = x.ServerId, ServerName = ServerName(x.ServerId), ServerRoleId = x.ServerRoleId,
            OwnerId = x.OwnerId, OwnerName = UserName(x.OwnerId), MasterUserId = x.OwnerId, WebsiteId = x.WebsiteId, IpAddress = x.IpAddress,
            IsDNSSECInstalled = x.IsDnsSecInstalled, CreatedDate = x.CreatedDate
        };

        #endregion

        #region Mail records and addresses

        /// <summary>Fills dnsServerPDto with the mail records of the domain (the mail host at mailDomainIp) when its zone is on the server.</summary>
        public StatusDto LoadMailDnsRecords(int serverId, string domainName, string mailDomainIp, DnsServerRole dnsServerRoleDetails, ref DnsServerPDto dnsServerPDto, string spamexpertsMXRecords = "")
        {
            // The ref DTO is always replaced with an MX entry for domainName that points at
            // mailDomainIp with TTL 3600, even when the zone is missing and 404 is returned.
            dnsServerPDto = new DnsServerPDto { DomainName = domainName, RecordType = "MX", RecordData = mailDomainIp, Ttl = 3600 };
            return CheckDnsZoneExistence(serverId, domainName, dnsServerRoleDetails).Exists
                ? Status(HttpStatusCode.OK, null) : Status(HttpStatusCode.NotFound, "no DNS zone " + domainName + " on the server");
        }

        public DnsZoneDto CreateMailEntries(int serverId, DnsServerPDto dnsServerPDto)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverId))
            {
                // The returned DTO carries only the zone name and server id, together with the
                // agent's outcome.
                return FromAgent(new DnsZoneDto { DnsZoneName = dnsServerPDto.DomainName, ServerId = serverId }, endpoint.CreateMailEntries(dnsServerPDto), "mail records created");
            }
        }

        public StatusDto DeleteMailEntries(int serverId, DnsServerPDto dnsServerPDto)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverId))
            {
                return FromAgent(new StatusDto(), endpoint.DeleteMailEntries(dnsServerPDto), "mail records deleted");
            }
        }

        public StatusDto GetMxDnsRecords(string domainName, string dnsServerIp, DnsServerRole dnsServerRoleDetails, ref DnsServerPDto dnsServerPDto, string spamexpertsMXRecords = "")
        {
            // The DNS server is found by its IP among the Server rows. When none matches,
            // FirstOrDefault yields 0 and that id is used for the endpoint.
            var serverId = new UnitOfWork().Repository<Server>().Where(x => x.Ip == dnsServerIp).Select(x => x.Id).FirstOrDefault();
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverId))
            {
                // Asks for MX records at the zone apex "@".
                var mx = endpoint.DnsRecordExists(new DnsServerPDto { DomainName = domainName, RecordName = "@", RecordType = "MX" });
                // The ref DTO gets the first MX record found, or a bare MX DTO for the domain when
                // the reply has none, so the caller never gets null back.
                dnsServerPDto = mx?.Records?.FirstOrDefault() ?? new DnsServerPDto { DomainName = domainName, RecordType = "MX" };
                return mx != null && mx.IsExist ? Status(HttpStatusCode.OK, null) : Status(HttpStatusCode.NotFound, "no MX record of " + domainName);
            }
        }

        public StatusDto ChangeIp(int serverId, DnsServerPDto inputPDto)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverId))
            {
                return FromAgent(new StatusDto(), endpoint.ChangeIp(inputPDto), "address changed");
            }
        }

        public StatusDto CreateDnsZoneRbx(int serverId, short skipZoneFileCreation, bool ipBased, string dnsType, string dnsPath, string simpleDnsExePath,
            string domainName, string domainIpAddress, string secondaryDnsServers, string simpleDnsApiPath, string simpleDnsUserId,
            string simpleDnsUserPassword, string adminEmail)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverId))
            {
                // The zone is created with domainIpAddress as its data and a 3600 second TTL.
                var created = endpoint.CreateDnsZone(new DnsServerPDto { DomainName = domainName, RecordData = domainIpAddress, Ttl = 3600 });
                // The apex A record is added only when the zone was created and an address was
                // given. Its result is not checked, so the returned status reflects only the zone
                // creation.
                if (created != null && created.IsSucceed && !string.IsNullOrEmpty(domainIpAddress))
                {
                    endpoint.CreateGeneralRecord(new DnsServerPDto { DomainName = domainName, RecordName = "@", RecordType = "A", RecordData = domainIpAddress, Ttl = 3600 });
                }
                return FromAgent(new StatusDto(), created, "DNS zone created");
            }
        }

        /// <summary>Points the A records of the website's zone that held oldIpAddress at newIpAddress.</summary>
        public StatusDto UpdateDnsIp(int ownerId, int webserverId, int dnsServerId, string websiteName, string newIpAddress,
            string oldIpAddress, DnsServerRole dnsServerRoleSettings, bool nameBased)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(dnsServerId))
            {
                StatusPDto status = null;
                // Updates "@" first and then "www", each matched by its old address. The loop
                // stops at the first failure, so a failed "@" leaves "www" untouched.
                foreach (var name in new[] { "@", "www" })
                {
                    status = endpoint.UpdateDnsRecord(new DnsServerPDto { DomainName = websiteName, RecordName = name, RecordType = "A", OldRecordData = oldIpAddress, RecordData = newIpAddress, Ttl = 3600 });
                    if (status == null || !status.IsSucceed) break;
                }
                // status holds the reply for the last record tried: the failing one, or the "www"
                // one when both succeed.
                return FromAgent(new StatusDto(), status, "address changed");
            }
        }

        #endregion

        #region Zone structure

        public DnsAdvEditorDto GetDnsZoneStructure(int serverId, string dnsProvider, string zoneName, string dnsPath, string simpleDnsExePath,
            string simpleDnsApiPath, string simpleDnsUserId, string simpleDnsUserPassword)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverId))
            {
                // The structure, SOA values included, is read from the server.
                var structure = endpoint.GetDnsZoneStructure(new InputDnsPDto { DomainName = zoneName });
                var records = structure.Records ?? new List<DnsServerPDto>();
                // Returns the data of the i-th record of the given type in server order, or null
                // when there are fewer; with two NS records, NameServer3 and NameServer4 are null.
                Func<string, int, string> nameServer = (type, i) => records.Where(x => x.RecordType == type).Select(x => x.RecordData).Skip(i).FirstOrDefault();
                // DomainIpAddress is the first A record at "@". Every record, NS records included,
                // also goes into RecordsCollection through ToParameters.
                return Status(new DnsAdvEditorDto
                {
                    DnsZoneName = zoneName,
                    DomainName = zoneName,
                    DnsPath = dnsPath,
                    DnsServerType = dnsProvider,
                    SoaAdminEmail = structure.SoaAdminEmail,
                    SoaSerial = structure.SoaSerial,
                    SoaTtl = structure.SoaTtl,
                    DomainIpAddress = records.Where(x => x.RecordType == "A" && x.RecordName == "@").Select(x => x.RecordData).FirstOrDefault(),
                    NameServer1 = nameServer("NS", 0),
                    NameServer2 = nameServer("NS", 1),
                    NameServer3 = nameServer("NS", 2),
                    NameServer4 = nameServer("NS", 3),
                    RecordsCollection = records.Select(ToParameters).ToList()
                }, HttpStatusCode.OK, null);
            }
        }

        /// <summary>Writes the structure (its RecordsCollection and SOA values) as the zone's whole content.</summary>
        public StatusDto UpdateZoneStructure(int zoneId, int serverId, int websiteId, string zoneName, string dnsPath, bool isNameBased,
            bool isDnsSecInstalled, string provider, string simpleDnsApiPath, string simpleDnsUserId, string simpleDnsUserPassword,
            DnsAdvEditorDto input)
        {
            // ToRecord joins the non-empty parts with spaces and always sets TTL 3600: Preference
            // "10" with Value "mail.example.com" gives "10 mail.example.com". A single record
            // without a name, type or value rejects the whole structure with 400 before the server
            // is contacted. A null collection becomes an empty list.
            var records = (input.RecordsCollection ?? new List<DnsParametersDto>()).Select(ToRecord).ToList();
            if (records.Any(x => string.IsNullOrEmpty(x.RecordName) || string.IsNullOrEmpty(x.RecordType) || string.IsNullOrEmpty(x.RecordData)))
            {
                return Status(HttpStatusCode.BadRequest, "every record needs a name, a type and a value");
            }
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverId))
            {
                // The SOA admin address, serial and TTL are taken from the input as given and sent
                // with the records in one call.
                return FromAgent(new StatusDto(), endpoint.UpdateDnsZone(new DnsAdvEditorPDto
                {
                    DomainName = zoneName, SoaAdminEmail = input.SoaAdminEmail, SoaSerial = input.SoaSerial, SoaTtl = input.SoaTtl, Records = records
                }), "DNS zone structure updated");
            }
        }

        /// <summary>An MX or SRV record keeps its preference (and SRV its weight and port) before the value.</summary>
        static DnsServerPDto ToRecord(DnsParametersDto x) => new DnsServerPDto
        {
            RecordName = x.Name,
            RecordType = x.Type?.ToUpperInvariant(),
            RecordData = string.Join(" ", new[] { x.Preference, x.Weight, x.Port, x.Value }.Where(p => !string.IsNullOrEmpty(p))),
            Ttl = 3600
        };

        /// <summary>
        /// Reverses ToRecord: RecordData is split on single spaces, and the parts are assigned only
        /// for the exact counts handled here; otherwise the full data stays as Value. MX "10
        /// mail.example.com" gives preference 10 and value mail.example.com. SRV "0 5 5060
        /// sip.example.com" fills preference, weight, port and value. An MX with three parts keeps
        /// the whole string as Value.
        /// </summary>
        static DnsParametersDto ToParameters(DnsServerPDto x)
        {
            var parts = (x.RecordData ?? "").Split(' ');
            var result = new DnsParametersDto { Name = x.RecordName, Type = x.RecordType, Value = x.RecordData };
            // The type comparison is case-sensitive, so a record typed "mx" is not split.
            if (x.RecordType == "MX" && parts.Length == 2)
            {
                result.Preference = parts[0];
                result.Value = parts[1];
            }
            else if (x.RecordType == "SRV" && parts.Length == 4)
            {
                result.Preference = parts[0];
                result.Weight = parts[1];
                result.Port = parts[2];
                result.Value = parts[3];
            }
            return result;
        }

        #endregion

        #region Connectivity and DNSSEC

        public StatusDto TestConnectivity(int serverId, SimpleDnsAuthenticationSettingsDto input)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverId))
            {
                // The DTO's ApiUrl, UserId and UserPassword are passed to the agent's connectivity
                // check as host name, user name and password.
                return FromAgent(new StatusDto(), endpoint.CheckConnectivity(new SimpleDnsAuthenticationSettings { HostName = input.ApiUrl, UserName = input.UserId, Password = input.UserPassword }), "connected");
            }
        }

        public StatusDto DnsZoneInstallDnsSec(DnsZoneDto dnsSecZoneDetail, ServerRoleDto serverRoleDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                StatusPDto signed;
                using (var endpoint = Endpoints.GetDnsServerEndpoint(serverRoleDetails.ServerId))
                {
                    // Signing happens on the server before any database work, and the endpoint is
                    // disposed before the flag is written.
                    signed = endpoint.SignDnsZone(new DnsSecServerPDto { DomainName = dnsSecZoneDetail.DnsZoneName });
                }
                if (signed == null || !signed.IsSucceed)
                {
                    return FromAgent(new StatusDto(), signed, "DNS zone not signed");
                }
                var zones = new UnitOfWork().Repository<DnsZone>();
                var zone = zones.FirstOrDefault(x => x.Id == dnsSecZoneDetail.DnsZoneId);
                // When the zone row cannot be found, the server-side signing still stands and the
                // method still reports 200. Otherwise IsDnsSecInstalled is set, which ToDto
                // exposes as IsDNSSECInstalled.
                if (zone != null)
                {
                    zone.IsDnsSecInstalled = true;
                    zones.Update(zone);
                }
                scope.Complete();
                return Status(HttpStatusCode.OK, "DNS zone signed");
            }
        }

        public DnsSecServerDto DnsZoneGetDnsSecKey(DnsZoneDto dnsSecZoneDetail, ServerRoleDto serverRoleDetails)
        {
            using (var endpoint = Endpoints.GetDnsServerEndpoint(serverRoleDetails.ServerId))
            {
                var key = endpoint.GetDnsSecDSKey(new DnsSecServerPDto { DomainName = dnsSecZoneDetail.DnsZoneName });
                // The DS key is the data of the first returned record. EnableDnsSec is true only
                // when the agent reports that the key exists; otherwise the status is 404.
                var dto = new DnsSecServerDto { ServerId = serverRoleDetails.ServerId, DomainName = dnsSecZoneDetail.DnsZoneName, EnableDnsSec = key != null && key.IsExist, DSKey = key?.Records?.FirstOrDefault()?.RecordData };
                return dto.EnableDnsSec ? Status(dto, HttpStatusCode.OK, null) : Status(dto, HttpStatusCode.NotFound, "the zone is not signed");
            }
        }

        #endregion
    }
}
