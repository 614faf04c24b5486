/*
 * Serves the workflow API's server, credential and server-role operations over the unit-of-work
 * data layer. Reads go through Search, Roles and Settings, which each load a whole table inside
 * their own UnitOfWorkScope; the rows are then filtered and joined in memory and mapped by the two
 * ToDto overloads. Writes open one UnitOfWorkScope, find or create the row, copy fields, choose
 * Add or Update by whether the row's Id is still 0, and call Complete. Most results are StatusDto
 * subtypes stamped by Ok and Fail, so callers read Success and Code; a few lookups throw
 * HCMessages errors or return null instead. Agent reachability is probed over TCP, and virtual
 * machine metering goes through EndpointsTransaction.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Models.Roles;
using BRARENEX.Workflow.Apis.Models.ServerInfo;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Servers, their credentials and the roles configured on them (ServerRoleSetting rows), over
    /// the data layer. A result's Code is the HTTP status it answers with: 404 for an unknown
    /// server or role (a ServerDto result is null then). What is read on the managed
    /// server itself (RAM, processor, .NET versions, restart) is not in what the code base's
    /// server-information contract carries (its summaries hold no values): those answer a failed status.
    /// </summary>
    public partial class ServersTransaction : TransactionBase, IServersTransaction
    {
        /// <summary>
        /// Failure messages that Fail puts into Message. OnServer and the role lookups share them,
        /// and GetNetworkSharedPathDetails prefixes RoleNotFound with the role name.
        /// </summary>
        public const string ServerNotFound = "server not found";
        public const string RoleNotFound = "server role not found";
        public const string NoServerInfoAgent = "The server-information contract carries no usage, version or restart data";
        /// <summary>
        /// Upper bound on AgentListening's connect wait. A server that accepts no connection within
        /// 2000 ms counts as down, so each silent server can add up to two seconds to
        /// GetAllDownServers.
        /// </summary>
        private const int ProbeTimeoutMs = 2000;

        /// <summary>
        /// Only hands the logger and transaction name to TransactionBase. The only instance state
        /// this class holds is SkypeServers.
        /// </summary>
        public ServersTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Servers

        /// <summary>
        /// Search filters by the search name and IP; a null search returns every server. Each
        /// server is mapped with its credentials and their bindings, and an empty match still
        /// answers 200 with an empty list.
        /// </summary>
        public ServersDto GetAllServers(ServersSearchDto server, bool withLicensingDetail = true)
        {
            return Ok(new ServersDto { Servers = Search(server).Select(ToDto).ToList() });
        }

        /// <summary>The servers whose agent does not answer on its address.</summary>
        public ServersDto GetServers() => GetAllServers(null);

        public DownServersDto GetAllDownServers()
        {
            // Probes every server in turn and synchronously through AgentListening. With three
            // servers that never answer, the call takes about six seconds.
            return Ok(new DownServersDto { Servers = Search(null).Where(x => !AgentListening(x)).Select(ToDto).ToList() });
        }

        public ServerDto GetServerDetails(int serverId, bool withLicensingDetail = false)
        {
            // Loads every server through Search and picks by id in memory, so the cost is that of
            // a full listing. An unknown id gives null rather than a 404 status.
            var server = Search(null).FirstOrDefault(x => x.Id == serverId);
            return server == null ? null : ToDto(server);
        }

        public ServerDto GetServerById(int serverId, int apiUserId = 0)
        {
            // Delegates to GetServerDetails, so an unknown id also yields null here.
            return GetServerDetails(serverId);
        }

        /// <summary>
        /// The server with only its credential of the binding and remote flag; throws, as
        /// GetServerDetailsByServerIp does, when there is no such server or credential.
        /// </summary>
        public ServerDto GetServerDetailsByServerId(int serverId, string bindingName, bool isRemote)
        {
            // Unlike the status-returning methods, a missing server throws a plain Exception
            // carrying the HCMessages text, which callers must catch.
            var server = Search(null).FirstOrDefault(x => x.Id == serverId) ?? throw new Exception(HCMessages.SERVERS_NO_SERVER_FOUND);
            // The credential must match both the binding name and the remote-PowerShell flag
            // exactly. The null-conditional on Binding keeps a credential without a binding from
            // throwing; such a credential simply never matches.
            var credential = server.ServerCredential.FirstOrDefault(x => x.Binding?.Name == bindingName && x.IsRemotePowerShellEnabled == isRemote)
                ?? throw new Exception(HCMessages.NO_SERVER_SETTING_FOUND);
            // The entity comes from Search, whose scope has already completed, and nothing saves
            // it here. Replacing the list therefore only narrows the returned DTO to that one
            // credential.
            server.ServerCredential = new List<ServerCredential> { credential };
            return ToDto(server);
        }

        /// <summary>Adds the server when its Id is 0, else updates it (null when there is no such server).</summary>
        public ServerDto AddUpdateServer(ServerDto server)
        {
            // One scope wraps both the lookup and the write, so Complete commits them together.
            // The early null return leaves the using block without calling Complete.
            using (var scope = new UnitOfWorkScope())
            {
                var servers = new UnitOfWork().Repository<Server>();
                // Id 0 means a new row. Any other id must already exist; otherwise null is
                // returned and nothing is written.
                var row = server.Id == 0 ? new Server() : servers.FirstOrDefault(x => x.Id == server.Id);
                if (row == null)
                {
                    return null;
                }
                // Every listed field is overwritten, null and empty values included, whereas
                // UpdateServerInfo keeps the current value for empty input. Credentials and
                // licence fields are left as they are.
                row.Name = server.Name;
                row.Ip = server.Ip;
                row.InternalIpAddress = server.InternalIpAddress;
                row.ExternalIpAddress = server.ExternalIpAddress;
                row.Domain = server.Domain;
                row.VendorBindingName = server.VendorBindingName;
                row.IsRemotePowerShellEnabled = server.IsRemotePowerShellEnabled;
                // Only a newly created entity still has Id 0, so this picks Add for inserts and
                // Update for existing rows.
                if (row.Id == 0)
                {
                    servers.Add(row);
                }
                else
                {
                    servers.Update(row);
                }
                scope.Complete();
                // Read after Complete so that, for an added row, the caller's DTO gets the Id the
                // row holds once the scope has committed.
                server.Id = row.Id;
            }
            return server;
        }

        /// <summary>Deletes the server with its credentials and role settings.</summary>
        public StatusDto DeleteServer(int serverId, int apiUserId)
        {
            // Credentials and role settings of the server are deleted before the server row
            // itself, all inside one scope, so a single Complete commits the whole removal.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var server = uow.Repository<Server>().FirstOrDefault(x => x.Id == serverId);
                if (server == null)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, ServerNotFound);
                }
                // ToList materialises the matches before the loop, so the loop never enumerates a
                // live query while deleting from the same repository; the same holds for the
                // settings loop below.
                foreach (var credential in uow.Repository<ServerCredential>().Where(x => x.ServerId == serverId).ToList())
                {
                    uow.Repository<ServerCredential>().Delete(credential);
                }
                foreach (var setting in uow.Repository<ServerRoleSetting>().Where(x => x.ServerId == serverId).ToList())
                {
                    uow.Repository<ServerRoleSetting>().Delete(setting);
                }
                uow.Repository<Server>().Delete(server);
                scope.Complete();
            }
            return Ok(new StatusDto { Message = "server deleted" });
        }

        /// <summary>Sets the credential of the server for the binding named (added when it has none).</summary>
        public StatusDto UpdateServerCredentials(ServerUpdateDto updateServerDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The server's existence is checked first and then the binding's, each with its
                // own 404 message.
                if (!uow.Repository<Server>().Any(x => x.Id == updateServerDto.ServerId))
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, ServerNotFound);
                }
                var binding = uow.Repository<Binding>().FirstOrDefault(x => x.Name == updateServerDto.BindingName);
                if (binding == null)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, "binding not found");
                }
                var credentials = uow.Repository<ServerCredential>();
                // A credential is keyed by server, binding id and remote-PowerShell flag, so one
                // server and binding can hold a local and a remote credential side by side. When
                // no match exists, a new unsaved credential is built with those keys.
                var credential = credentials.FirstOrDefault(x => x.ServerId == updateServerDto.ServerId && x.BindingId == binding.Id
                    && x.IsRemotePowerShellEnabled == updateServerDto.IsRemotePowerShellEnabled)
                    ?? new ServerCredential { ServerId = updateServerDto.ServerId, BindingId = binding.Id, IsRemotePowerShellEnabled = updateServerDto.IsRemotePowerShellEnabled };
                // User name and password are replaced exactly as given, null values included.
                credential.UserName = updateServerDto.UserName;
                credential.Password = updateServerDto.Password;
                // A credential built just above still has Id 0 and is added; a found one is
                // updated.
                if (credential.Id == 0)
                {
                    credentials.Add(credential);
                }
                else
                {
                    credentials.Update(credential);
                }
                scope.Complete();
            }
            return Ok(new StatusDto { Message = "server credentials updated" });
        }

        /// <summary>Sets the server's name and addresses; a field left empty keeps its value.</summary>
        public StatusDto UpdateServerInfo(ServerUpdateDto updateServerDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var servers = new UnitOfWork().Repository<Server>();
                // Name, addresses and domain are the only fields touched; VendorBindingName and
                // the remote flag are not changed here.
                var server = servers.FirstOrDefault(x => x.Id == updateServerDto.ServerId);
                if (server == null)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, ServerNotFound);
                }
                // Keep treats null and empty as "leave unchanged", so a field cannot be cleared
                // through this method. For example, Name "" with Domain "corp" keeps the old name
                // and sets the domain.
                server.Name = Keep(updateServerDto.Name, server.Name);
                server.Ip = Keep(updateServerDto.Ip, server.Ip);
                server.InternalIpAddress = Keep(updateServerDto.InternalIpAddress, server.InternalIpAddress);
                server.ExternalIpAddress = Keep(updateServerDto.ExternalIpAddress, server.ExternalIpAddress);
                server.Domain = Keep(updateServerDto.Domain, server.Domain);
                servers.Update(server);
                scope.Complete();
            }
            return Ok(new StatusDto { Message = "server updated" });
        }

        /// <summary>
        /// The matching servers, those with the fewest configured roles first; without manual load
        /// balancing only that first server is offered.
        /// </summary>
        public ServersDto LoadBalancerServersList(ServersSearchDto server, bool manualLoadBalancing)
        {
            // Counts role settings per server id in memory. A server with no settings is missing
            // from the dictionary and is counted as 0 through TryGetValue below.
            var roleCounts = Settings().GroupBy(x => x.ServerId).ToDictionary(x => x.Key, x => x.Count());
            // Ties are broken by Id so the order is stable. For example, server 4 with 2 roles and
            // servers 7 and 9 with none come out as 7, 9, 4.
            var servers = Search(server).OrderBy(x => roleCounts.TryGetValue(x.Id, out var count) ? count : 0).ThenBy(x => x.Id).ToList();
            // Without manual balancing only the least-loaded server is returned. An empty search
            // gives an empty list either way.
            return Ok(new ServersDto { Servers = (manualLoadBalancing ? servers : servers.Take(1)).Select(ToDto).ToList() });
        }

        /// <summary>The servers the backup (Rbx) page lists: every recorded server.</summary>
        public ServersDto RbxServersList()
        {
            // Same listing as GetAllServers with a null search: every server, ordered by Id.
            return Ok(new ServersDto { Servers = Search(null).Select(ToDto).ToList() });
        }

        /// <summary>No licence state is recorded for servers, so none can be told expired.</summary>
        public ServersDto GetAllLicenseExpiredServers()
        {
            // Answers 501 with Success false, without reading any data.
            return Fail(new ServersDto(), HttpStatusCode.NotImplemented, "The licence state of servers is not recorded");
        }

        #endregion

        #region Read on the managed server

        /// <summary>
        /// These five methods only confirm through OnServer that the server exists: 404 when it
        /// does not, 501 otherwise. Nothing is read from or done on the machine, RestartServer
        /// included.
        /// </summary>
        public DotNetFrameworkVersionsDto GetDotNetFrameworkVersions(int serverId) => OnServer(new DotNetFrameworkVersionsDto(), serverId);

        public RamSummaryDto GetRamUsageSummary(int serverId) => OnServer(new RamSummaryDto(), serverId);

        public SystemSummaryDto GetProcessorUsageSummary(int serverId) => OnServer(new SystemSummaryDto(), serverId);

        public SystemDto GetServerSummary(int serverId) => OnServer(new SystemDto(), serverId);

        public StatusDto RestartServer(int serverId) => OnServer(new StatusDto(), serverId);

        public SystemMoniteringDto GetSystemMoniteringDetails()
        {
            // Takes no server id, so it answers 501 without any lookup.
            return Fail(new SystemMoniteringDto(), HttpStatusCode.NotImplemented, NoServerInfoAgent);
        }

        /// <summary>
        /// The server of the IP (the local provisioning server, of the Local binding, when it is
        /// empty) with the user name and password of its credential; throws when there is none.
        /// </summary>
        public RdpServerDto GetRdpServer(string cacheToken, string serverIp)
        {
            // A null or empty serverIp selects the first server, by Id, whose VendorBindingName is
            // the Local binding. Otherwise serverIp must equal Ip exactly; internal and external
            // addresses are not compared.
            var server = Search(null).FirstOrDefault(x => string.IsNullOrEmpty(serverIp) ? x.VendorBindingName == ProvisioningServerBindings.Local : x.Ip == serverIp)
                ?? throw new Exception(HCMessages.SERVERS_NO_SERVER_FOUND);
            // Takes the first credential of any binding. A server without credentials still
            // returns its IP, with null user name and password.
            var credential = server.ServerCredential.FirstOrDefault();
            return new RdpServerDto { ServerIp = server.Ip, UsernameRdp = credential?.UserName, PasswordRdp = credential?.Password };
        }

        #endregion

        #region Roles

        /// <summary>
        /// The roles configured on servers, optionally of one role name (404 when no role has that
        /// name) and of one binding (rolesType, "Local" for roles without one); with clusterEnabled,
        /// only those of servers that are nodes of a failover cluster (not deleted).
        /// </summary>
        public RolesDto GetRolesNew(string rolesType, string roleName = "", bool clusterEnabled = false)
        {
            // Collects the server ids that are nodes of clusters whose DeletedDate is null. These
            // queries use their own UnitOfWork outside any scope, and the set is built whether or
            // not clusterEnabled is set.
            var clusters = new UnitOfWork().Repository<FailoverCluster>().Where(x => x.DeletedDate == null).Select(x => x.FailoverClusterId).ToList();
            var nodes = new UnitOfWork().Repository<ClusterNode>().Where(x => clusters.Contains(x.FailoverClusterId)).Select(x => x.ServerId).ToList();
            // An unknown roleName answers 404 before any filtering. A known name that is
            // configured on no server answers 200 with an empty list instead.
            if (!string.IsNullOrEmpty(roleName) && !Roles().Any(x => x.Name == roleName))
            {
                return Fail(new RolesDto(), HttpStatusCode.NotFound, RoleNotFound);
            }
            // rolesType is compared with BindingName, which ToDto sets to the Local binding name
            // for roles without a binding. An empty rolesType or roleName keeps everything.
            var roles = ServerRoles(0, 0).Where(x => (string.IsNullOrEmpty(roleName) || x.RoleName == roleName)
                && (string.IsNullOrEmpty(rolesType) || x.BindingName == rolesType) && (!clusterEnabled || nodes.Contains(x.ServerId))).ToList();
            return Ok(new RolesDto { Roles = roles });
        }

        /// <summary>
        /// The roles of a server (one role when roleId is given). Without configuredOnly the roles
        /// not configured on it are listed too, with Id 0.
        /// </summary>
        public ServerRolesDto GetAllServerRoles(int serverId, int roleId = 0, bool configuredOnly = false, string flag = "")
        {
            var server = Search(null).FirstOrDefault(x => x.Id == serverId);
            // This 404 comes from Search, so a server whose role settings exist but whose row is
            // gone is treated as unknown.
            if (server == null)
            {
                return Fail(new ServerRolesDto(), HttpStatusCode.NotFound, ServerNotFound);
            }
            // The configured roles of the server, narrowed to roleId when it is not 0.
            var roles = ServerRoles(serverId, roleId);
            if (!configuredOnly)
            {
                // Adds each remaining role (or only roleId) that is not already listed, built by
                // ToDto with a null setting so Id is 0 and Settings is null. For example, with
                // roles 1 to 3 and only role 2 configured, the result is role 1 (Id 0), role 2,
                // role 3 (Id 0).
                roles.AddRange(Roles().Where(x => (roleId == 0 || x.Id == roleId) && roles.All(y => y.RoleId != x.Id))
                    .Select(x => ToDto(null, server, x)));
            }
            // Sorting by RoleId interleaves configured and unconfigured entries rather than
            // grouping them.
            return Ok(new ServerRolesDto { ServerRoles = roles.OrderBy(x => x.RoleId).ToList() });
        }

        public StatusDto DeleteServerRole(int serverId, int roleId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var settings = new UnitOfWork().Repository<ServerRoleSetting>();
                // The server and role ids together select the setting. Only that row is removed;
                // the ServerRole itself stays and can be configured again.
                var setting = settings.FirstOrDefault(x => x.ServerId == serverId && x.ServerRoleId == roleId);
                if (setting == null)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, RoleNotFound);
                }
                settings.Delete(setting);
                scope.Complete();
            }
            return Ok(new StatusDto { Message = "server role deleted" });
        }

        /// <summary>
        /// Configures the role (by roleId, or by roleName when roleId is 0) on serverRole.ServerId
        /// with serverRole.Settings, replacing the settings it had.
        /// </summary>
        public ServerRoleDto AddUpdateServerRole(ServerRoleDto serverRole, int roleId, string roleName)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // A non-zero roleId wins. roleName is used only when roleId is 0, and it must
                // match exactly.
                var role = uow.Repository<ServerRole>().FirstOrDefault(x => roleId != 0 ? x.Id == roleId : x.Name == roleName);
                if (role == null)
                {
                    // Fail stamps and returns the caller's own DTO object rather than a new one.
                    return Fail(serverRole, HttpStatusCode.NotFound, RoleNotFound);
                }
                if (!uow.Repository<Server>().Any(x => x.Id == serverRole.ServerId))
                {
                    return Fail(serverRole, HttpStatusCode.NotFound, ServerNotFound);
                }
                var settings = uow.Repository<ServerRoleSetting>();
                // There is one setting per server and role. An existing row is reused, so a
                // repeated call replaces Settings rather than adding a second row.
                var setting = settings.FirstOrDefault(x => x.ServerId == serverRole.ServerId && x.ServerRoleId == role.Id)
                    ?? new ServerRoleSetting { ServerId = serverRole.ServerId, ServerRoleId = role.Id };
                setting.Settings = serverRole.Settings;
                if (setting.Id == 0)
                {
                    settings.Add(setting);
                }
                else
                {
                    settings.Update(setting);
                }
                scope.Complete();
                // Filled after Complete with the setting id and the resolved role, so a call made
                // by roleName returns the role's id and name.
                serverRole.Id = setting.Id;
                serverRole.RoleId = role.Id;
                serverRole.RoleName = role.Name;
            }
            return Ok(serverRole);
        }

        public ServerRoleDto GetServerRoleDetails(int serverId, int roleId)
        {
            // ServerRoles drops settings whose server or role row no longer exists, so such a pair
            // also answers 404.
            var role = ServerRoles(serverId, roleId).FirstOrDefault();
            return role == null ? Fail(new ServerRoleDto(), HttpStatusCode.NotFound, RoleNotFound) : Ok(role);
        }

        public ServerRoleDto GetServerRoleDetails(int serverRoleId)
        {
            // Looks the setting up by its own Id, then goes through the (server, role) overload so
            // the result carries server and role names and passes the same existence checks.
            var setting = Settings().FirstOrDefault(x => x.Id == serverRoleId);
            return setting == null ? Fail(new ServerRoleDto(), HttpStatusCode.NotFound, RoleNotFound) : GetServerRoleDetails(setting.ServerId, setting.ServerRoleId);
        }

        public ServerRoleDto GetServerRoleBy(int roleId)
        {
            // Takes the first setting, by Id, of that role on any server. A role configured
            // nowhere gives null rather than a 404 status.
            var setting = Settings().FirstOrDefault(x => x.ServerRoleId == roleId);
            return setting == null ? null : GetServerRoleDetails(setting.ServerId, setting.ServerRoleId);
        }

        /// <summary>The name of a server role, null when there is none with that id.</summary>
        public string GetRoleNameByRoleId(int userId, int roleId)
        {
            // Reads every role and matches in memory; userId plays no part in the match.
            return Roles().FirstOrDefault(x => x.Id == roleId)?.Name;
        }

        /// <summary>
        /// Per role name, the number of servers it is configured on (Count) out of all servers
        /// (TotalCount); StatsType, when given, keeps one role name.
        /// </summary>
        public ServerRolesStatsListDto ListStats(StatsSearchDto statsSearchDto)
        {
            // Every entry gets this same count of all servers as its TotalCount.
            var totalServers = Search(null).Count;
            var settings = Settings();
            // An unknown StatsType yields an empty Stats list that still answers 200.
            var stats = Roles().Where(x => string.IsNullOrEmpty(statsSearchDto?.StatsType) || x.Name == statsSearchDto.StatsType)
                .Select(x => new StatsDto
                {
                    RoleName = x.Name,
                    Count = settings.Where(y => y.ServerRoleId == x.Id).Select(y => y.ServerId).Distinct().Count(),
                    TotalCount = totalServers,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                }).ToList();
            // TotalRecords counts role entries, not servers.
            return Ok(new ServerRolesStatsListDto { Stats = stats, TotalRecords = stats.Count });
        }

        /// <summary>The network shared path in the settings of an Exchange role on a server.</summary>
        public ExchangeNetworkSharedPathDto GetNetworkSharedPathDetails(int serverRoleId)
        {
            // Here serverRoleId is a ServerRoleSetting id. An unknown setting and a role with
            // another name end in the same 404 message.
            var role = GetServerRoleDetails(serverRoleId);
            if (!role.Success || role.RoleName != ServerRoleNames.Exchange)
            {
                return Fail(new ExchangeNetworkSharedPathDto(), HttpStatusCode.NotFound, "Exchange " + RoleNotFound);
            }
            // Settings is passed to ConvertFromXml with ExchangeServerRole as the target type and
            // then cast. Empty settings skip the conversion and fall through to the no-path
            // failure.
            var exchange = string.IsNullOrEmpty(role.Settings) ? null : (ExchangeServerRole)ConvertFromXml(role.Settings, typeof(ExchangeServerRole));
            if (string.IsNullOrEmpty(exchange?.NetworkSharedPath))
            {
                return Fail(new ExchangeNetworkSharedPathDto(), HttpStatusCode.NotFound, "no network shared path configured");
            }
            return Ok(new ExchangeNetworkSharedPathDto { NetworkSharedPath = exchange.NetworkSharedPath });
        }

        #endregion

        #region Helpers

        private static T Ok<T>(T status) where T : StatusDto
        {
            // Code holds the status number as text, for example "200". Message is left as the
            // caller set it.
            status.Code = ((int)HttpStatusCode.OK).ToString();
            status.Success = true;
            return status;
        }

        private static T Fail<T>(T status, HttpStatusCode code, string message) where T : StatusDto
        {
            // Overwrites Code and Success and returns the same object, so callers can fail a DTO
            // inline. For example, NotFound gives Code "404" with Success false.
            status.Code = ((int)code).ToString();
            status.Success = false;
            status.Message = message;
            return status;
        }

        /// <summary>
        /// Only null and empty count as "no value". A value of " " is not empty and overwrites the
        /// current one.
        /// </summary>
        private static string Keep(string value, string current) => string.IsNullOrEmpty(value) ? current : value;

        /// <summary>404 for an unknown server, else the failed status of the missing agent contract.</summary>
        private static T OnServer<T>(T status, int serverId) where T : StatusDto
        {
            // Existence is checked through a full Search listing rather than a single lookup.
            return Search(null).Any(x => x.Id == serverId)
                ? Fail(status, HttpStatusCode.NotImplemented, NoServerInfoAgent)
                : Fail(status, HttpStatusCode.NotFound, ServerNotFound);
        }

        /// <summary>The servers with their credentials and bindings, filtered by name and IP.</summary>
        internal static List<Server> Search(ServersSearchDto search)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Loads every server ordered by Id, then filters in memory with case-sensitive
                // substring matches; a null search, or empty Name and Ip, keeps all. For example,
                // Name "web" matches "web01" and "myweb" but not "Web01".
                var servers = uow.Repository<Server>().OrderBy(x => x.Id).ToList()
                    .Where(x => string.IsNullOrEmpty(search?.Name) || (x.Name ?? "").Contains(search.Name))
                    .Where(x => string.IsNullOrEmpty(search?.Ip) || (x.Ip ?? "").Contains(search.Ip)).ToList();
                var ids = servers.Select(x => x.Id).ToList();
                // Loads credentials with their Binding only for the kept server ids, so ToDto can
                // map binding names without further queries.
                var credentials = uow.Repository<ServerCredential>().GetWithInclude(x => x.Binding).Where(x => ids.Contains(x.ServerId)).ToList();
                scope.Complete();
                // Attached after Complete. Every server gets a list, which is empty when it has no
                // credentials.
                servers.ForEach(x => x.ServerCredential = credentials.Where(y => y.ServerId == x.Id).ToList());
                return servers;
            }
        }

        private static List<ServerRole> Roles()
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Binding is included because the role ToDto reads role.Binding to fill
                // BindingName.
                var roles = new UnitOfWork().Repository<ServerRole>().GetWithInclude(x => x.Binding).OrderBy(x => x.Id).ToList();
                scope.Complete();
                return roles;
            }
        }

        private static List<ServerRoleSetting> Settings()
        {
            using (var scope = new UnitOfWorkScope())
            {
                // All settings of all servers, ordered by Id; callers such as GetServerRoleBy rely
                // on this order to pick the first one.
                var settings = new UnitOfWork().Repository<ServerRoleSetting>().OrderBy(x => x.Id).ToList();
                scope.Complete();
                return settings;
            }
        }

        /// <summary>The configured roles, of one server and one role when their ids are not 0.</summary>
        private static List<ServerRoleDto> ServerRoles(int serverId, int roleId)
        {
            // Servers and roles are loaded into dictionaries keyed by Id, so the join runs in
            // memory.
            var servers = Search(null).ToDictionary(x => x.Id);
            var roles = Roles().ToDictionary(x => x.Id);
            // A 0 for either id means any. Settings whose server or role id is not in the
            // dictionaries are skipped, so the indexers below never throw.
            return Settings().Where(x => (serverId == 0 || x.ServerId == serverId) && (roleId == 0 || x.ServerRoleId == roleId)
                    && servers.ContainsKey(x.ServerId) && roles.ContainsKey(x.ServerRoleId))
                .Select(x => ToDto(x, servers[x.ServerId], roles[x.ServerRoleId])).ToList();
        }

        private static ServerRoleDto ToDto(ServerRoleSetting setting, Server server, ServerRole role)
        {
            // setting is null for a role that is not configured, giving Id 0 and null Settings. A
            // role without a binding reports the Local binding name, and every entry is stamped
            // OK.
            return new ServerRoleDto
            {
                Id = setting?.Id ?? 0,
                ServerId = server.Id,
                ServerName = server.Name,
                RoleId = role.Id,
                RoleName = role.Name,
                BindingName = role.Binding?.Name ?? ProvisioningServerBindings.Local,
                Settings = setting?.Settings,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        internal static ServerDto ToDto(Server server)
        {
            // A null credential list maps to an empty one. A credential without a Binding maps to
            // a null Binding, not an empty one.
            return new ServerDto
            {
                Id = server.Id,
                Name = server.Name,
                Ip = server.Ip,
                InternalIpAddress = server.InternalIpAddress,
                ExternalIpAddress = server.ExternalIpAddress,
                Domain = server.Domain,
                IsRemotePowerShellEnabled = server.IsRemotePowerShellEnabled,
                VendorBindingName = server.VendorBindingName,
                LicenseGuid = server.LicenseGuid,
                IsLicensedGuidChanged = server.IsLicensedGuidChanged,
                ServerGuid = server.ServerGuid,
                GroupGuid = server.GroupGuid,
                IsClickAndInstallLicense = server.IsClickAndInstallLicense,
                HardwareId = server.HardwareId,
                ServerMessage = server.ServerMessage,
                ServerCredential = (server.ServerCredential ?? new List<ServerCredential>()).Select(x => new ServerCredentialDto
                {
                    Id = x.Id,
                    UserName = x.UserName,
                    Password = x.Password,
                    IsRemotePowerShellEnabled = x.IsRemotePowerShellEnabled,
                    Binding = x.Binding == null ? null : new BindingDto { Id = x.Binding.Id, Name = x.Binding.Name }
                }).ToList()
            };
        }

        /// <summary>Whether the server's agent answers, at the address EndpointsTransaction reaches it.</summary>
        private static bool AgentListening(Server server)
        {
            // A non-empty AgentHost setting replaces the server's own Ip for every server. An
            // empty host counts as not listening, with no connect attempt.
            var agentHost = ConfigurationManager.AppSettings["AgentHost"];
            var agentPort = ConfigurationManager.AppSettings["AgentPort"];
            var host = string.IsNullOrEmpty(agentHost) ? server.Ip : agentHost;
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }
            try
            {
                using (var client = new TcpClient())
                {
                    // Wait returns false when the connect has not finished within ProbeTimeoutMs.
                    // A refused connect surfaces from Wait as an AggregateException and is caught
                    // below. An AgentPort value that is not a number throws FormatException, which
                    // is not caught.
                    return client.ConnectAsync(host, string.IsNullOrEmpty(agentPort) ? AgentConnection.DefaultPort : int.Parse(agentPort)).Wait(ProbeTimeoutMs) && client.Connected;
                }
            }
            catch (Exception ex) when (ex is AggregateException || ex is SocketException)
            {
                return false;
            }
        }

        #endregion

        #region Exchange mailbox servers

        /// <summary>The Exchange role settings of the server (of roleName when given), as mailbox servers.</summary>
        public List<Models.ServerResourcesReport.MailboxServerDto> GetMailboxServers(string roleName, int serverId)
        {
            var uow = new UnitOfWork();
            // A null roleName falls back to ServerRoleNames.Exchange.
            var name = roleName ?? ServerRoleNames.Exchange;
            var roles = uow.Repository<ServerRole>().Where(x => x.Name == name).Select(x => x.Id).ToList();
            // Each matching setting becomes one mailbox server whose MailboxServerId is the
            // setting id; GetExchangeServerMailboxList takes that id back.
            return uow.Repository<ServerRoleSetting>().Where(x => x.ServerId == serverId && roles.Contains(x.ServerRoleId)).ToList()
                .Select(x => new Models.ServerResourcesReport.MailboxServerDto { MailboxServerId = x.Id, Name = name }).ToList();
        }

        /// <summary>The mailbox databases of the role the mailbox server (role setting) holds.</summary>
        public List<string> GetExchangeServerMailboxList(int mailboxServerId)
        {
            var uow = new UnitOfWork();
            var setting = uow.Repository<ServerRoleSetting>().FirstOrDefault(x => x.Id == mailboxServerId);
            // Databases are linked to the role, not the setting, so settings of the same role on
            // different servers list the same databases. An unknown id gives an empty list.
            return setting == null ? new List<string>()
                : uow.Repository<ExgMailboxDatabase>().Where(x => x.ServerRoleId == setting.ServerRoleId).Select(x => x.MailboxDatabaseName).ToList();
        }

        #endregion

        /// <summary>
        /// Not set by the constructor, so it must be assigned before GetServerSite is called.
        /// </summary>
        public ISkypeServerTransaction SkypeServers { get; set; }

        public Models.Skype.SkypeRegistrarPoolSiteDto GetServerSite(int serverRoleId)
        {
            var site = SkypeServers.GetRegistrarPoolSite(serverRoleId);
            // A failed site lookup maps to null rather than to a failed status.
            return site.Success ? site : null;
        }

        public Models.Servers.Inputs.EssentialsServersDto GetEssentialsServers(Models.Servers.Inputs.EssentialsInput essentialsInput)
        {
            var uow = new UnitOfWork();
            // Follows the organization to its ServerRole and then to every setting of that role. A
            // missing organization or role yields no items; ServerType is copied from the input to
            // each item.
            var org = uow.Repository<Organization>().FirstOrDefault(x => x.Id == essentialsInput.OrganizationId);
            var role = org == null ? null : uow.Repository<ServerRole>().FirstOrDefault(x => x.Id == org.ServerRoleId);
            var settings = role == null ? new List<ServerRoleSetting>() : uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == role.Id).ToList();
            return new Models.Servers.Inputs.EssentialsServersDto
            {
                Items = settings.Select(x => new Models.Servers.Inputs.EssentialsServerDto { ServerId = x.ServerId, ServerType = (int)essentialsInput.ServerType, ServerRoleName = role.Name }).ToList()
            };
        }

        /// <summary>The network (address and prefix) of the first address of the server's IP pool; empty when its pool has none.</summary>
        public ServerAddressInformationDto GetServerAddressInformation(int serverId, ApiUserContext apiUser)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Uses the lowest-Id non-deleted address of the server. When there is none,
                // NetworkAddress is null and SubnetId is 0.
                var first = new UnitOfWork().Repository<IpAddress>().Where(x => x.ServerId == serverId && !x.IsDeleted).OrderBy(x => x.Id).FirstOrDefault();
                scope.Complete();
                return new ServerAddressInformationDto { NetworkAddress = first?.NetworkAddress, SubnetId = first?.CIDRNotation ?? 0 };
            }
        }

        #region As O365OrganizationsController calls them

        /// <summary>
        /// The argument is passed on as a role id, which GetServerRoleBy matches against
        /// ServerRoleSetting.ServerRoleId.
        /// </summary>
        public ServerRoleDto GetServerRoleById(int serverRoleId) => GetServerRoleBy(serverRoleId);

        /// <summary>The address of the Office 365 service on the server (null when there is no such server).</summary>
        public string GetMicrosoftOfficeScriptExeUrl(int serverId, int serverRoleId)
        {
            var ip = new UnitOfWork().Repository<Server>().Where(x => x.Id == serverId).Select(x => x.Ip).FirstOrDefault();
            // Only the server's Ip enters the address. AgentConnection.Address builds the endpoint
            // for the Office365Service name on that host.
            return ip == null ? null : AgentConnection.Address(new BRARENEX.Common.Provisioning.Dtos.ServiceDetailDto { HostName = ip }, "Office365Service").Uri.ToString();
        }

        /// <summary>The Office 365 service that holds the organization (by its name), as the caller reaches it.</summary>
        public Models.Office365.O365IntegrationDetailsDto GetO365EnterpriseConfigAccessibleForApiUser(string identity, string organizationCode, GetOrganizationIntegrationUrlRequiredFor requiredFor, ServerRoleType roleType)
        {
            var org = new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.SystemName == identity);
            var setting = org == null ? null : Settings().FirstOrDefault(x => x.ServerRoleId == org.ServerRoleId);
            // With no organization, OrganizationId is 0 and the other fields are null. When the
            // organization's role has no setting, InstanceUrl is null. Otherwise the first setting
            // by Id chooses the server.
            return new Models.Office365.O365IntegrationDetailsDto { OrganizationId = org?.Id ?? 0, ExternalOrganizationId = org?.OrganizationMSOLId, InstanceUrl = setting == null ? null : GetMicrosoftOfficeScriptExeUrl(setting.ServerId, setting.ServerRoleId) };
        }

        #endregion

        public Api_Pool GetPoolFromPoolId(int poolId)
        {
            var sip = new UnitOfWork().Repository<SipDomain>().FirstOrDefault(x => x.ServerRoleId == poolId);
            // poolId is matched against SipDomain.ServerRoleId, and the first matching SIP domain
            // supplies the organization.
            return sip == null ? null : new Api_Pool { PoolId = poolId, OrganizationId = sip.OrganizationId };
        }
        #region As ServicesController (the scheduled services) calls them

        /// <summary>The virtual machines (not deleted) whose memory and processors are synchronised with their hosts.</summary>
        public List<ServerDto> GetVmsForResourceSync() =>
            new UnitOfWork().Repository<VirtualMachine>().Where(x => !x.IsDeleted).ToList().Select(x => new ServerDto { Id = x.Id, Name = x.DisplayName, ActualName = x.VirtualMachineName }).ToList();

        /// <summary>
        /// Id and ServerId both carry the virtual machine id. Requested ids with no row are left
        /// out of the result.
        /// </summary>
        public List<ServiceResourceUsageDto> GetServicesResourceUsage(List<int> virtualMachineIds) =>
            new UnitOfWork().Repository<VirtualMachine>().Where(x => virtualMachineIds.Contains(x.Id)).ToList()
                .Select(x => new ServiceResourceUsageDto { Id = x.Id, ServerId = x.Id, MemorySize = x.Ram, ProcessorCount = x.Cores }).ToList();

        /// <summary>Records the machines' memory and processors.</summary>
        public void SetServicesResourceUsage(List<ServiceResourceUsageDto> usage)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<VirtualMachine>();
                // Items whose Id has no row are skipped without error. All updates commit together
                // on the single Complete.
                foreach (var item in usage)
                {
                    var row = rows.FirstOrDefault(x => x.Id == item.Id);
                    if (row != null)
                    {
                        row.Ram = item.MemorySize;
                        row.Cores = item.ProcessorCount;
                        rows.Update(row);
                    }
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Null for an unknown id, like GetServerDetails.
        /// </summary>
        public ServerDto GetServer(int serverId) => GetServerDetails(serverId);

        /// <summary>Each web server with the number of websites it holds.</summary>
        public List<ServerWebsiteStatsDto> GetServerWebsiteStatsRequestStats()
        {
            var uow = new UnitOfWork();
            // Websites are counted per ServerId in memory. Servers with no website are not listed,
            // and counts whose ServerId has no server row drop out.
            var counts = uow.Repository<Website>().ToList().GroupBy(x => x.ServerId).ToDictionary(g => g.Key, g => g.Count());
            return uow.Repository<Server>().Where(x => counts.Keys.Contains(x.Id)).ToList()
                .Select(x => new ServerWebsiteStatsDto { ServerId = x.Id, ServerName = x.Name, WebsiteCount = counts[x.Id] }).ToList();
        }

        /// <summary>Notes when the websites' statistics were last sent.</summary>
        public void UpdateWebAssesmentStats() =>
            SaveSectionSettings("Web Stats", new[] { new GlobalSettings.HcConfigurations.ConfigurationItemDto { SettingName = "LastSent", Value = DateTime.Now.ToString("u") } });

        /// <summary>Reads what each virtual machine used from its host's metering and records it.</summary>
        public StatusDto CalculateVmResourceStats()
        {
            var failed = new List<string>();
            var machines = new UnitOfWork().Repository<VirtualMachine>().Where(x => !x.IsDeleted).ToList();
            // Each machine is metered and saved separately, in its own scope. A failure is
            // recorded in failed and neither stops nor undoes the others.
            foreach (var machine in machines)
            {
                try
                {
                    // Metering runs on the virtualization endpoint of the host server named by the
                    // machine's ServerId.
                    var stats = new EndpointsTransaction().GetVirtualizationEndpoint(machine.ServerId, false).CalculateResourceMetering(new Common.Provisioning.Dtos.VirtualizationServer.VmMeteringPDto { VirtualMachine = VirtualizationServerTransaction.ToPDto(machine) });
                    using (var scope = new UnitOfWorkScope())
                    {
                        new UnitOfWork().Repository<VmResourceStats>().Add(new VmResourceStats { VirtualMachineId = machine.Id, RunningMinutes = stats.RunningMinutes, AverageRam = stats.AverageRam, TotalDisk = stats.TotalDisk, Date = DateTime.Now });
                        scope.Complete();
                    }
                }
                catch (Exception ex)
                {
                    failed.Add(machine.VirtualMachineName + ": " + ex.Message);
                }
            }
            // OK only when every machine succeeded, else BadGateway with per-machine messages. For
            // example, three machines with one failure give "2 of 3 virtual machine(s) metered: "
            // followed by that machine's error.
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, (machines.Count - failed.Count) + " of " + machines.Count + " virtual machine(s) metered" + (failed.Count == 0 ? "" : ": " + string.Join("; ", failed)));
        }

        #endregion

        /// <summary>The server with the resource type it serves: Hybrid when it also holds an Exchange role, else HeavyClient (Office 365 alone).</summary>
        public Models.Organization.ServerResourceDetailsDto GetServerDetailsById(int serverId)
        {
            // An unknown server gives null, not a failed status.
            if (!new UnitOfWork().Repository<Server>().Where(x => x.Id == serverId).Any())
            {
                return null;
            }
            // Any configured role whose name starts with "Exchange", in any case, makes the server
            // Hybrid; a server with no roles is HeavyClient.
            var hybrid = ServerRoles(serverId, 0).Any(x => x.RoleName.StartsWith("Exchange", StringComparison.OrdinalIgnoreCase));
            var type = hybrid ? BRARENEX.Common.Helpers.Enums.ResourceType.Hybrid : BRARENEX.Common.Helpers.Enums.ResourceType.HeavyClient;
            return new Models.Organization.ServerResourceDetailsDto { Id = serverId, ServerType = new Models.Organization.ServerTypeDetailsDto { ResourceType = new Models.Organization.ResourceTypeDetailsDto { ResourceTypeId = (int)type } } };
        }

        /// <summary>The first active server of that resource type.</summary>
        public Models.Organization.ServerResourceDetailsDto GetProvisionedServer(int resourceTypeId) =>
            new UnitOfWork().Repository<Server>().Where(x => x.IsActive).Select(x => x.Id).ToList()
                .Select(GetServerDetailsById).FirstOrDefault(x => x.ServerType.ResourceType.ResourceTypeId == resourceTypeId);
    }
}
