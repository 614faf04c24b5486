/*
 * Reaches a server's agent for each request: Call resolves the IP to a server record through the
 * servers transaction, opens the server-information endpoint for it, runs one operation and
 * disposes the endpoint. Results pass through Status, which stamps 200 on success and turns WCF
 * faults or communication errors into 409. Change wraps the Windows-service operations and builds
 * a readable status line from the agent's reply. The licence section works directly on Server rows
 * through UpdateServer and on the servers transaction's search, with no agent involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using BRARENEX.Common.Provisioning.Dtos.ServerInfo;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Rbx;
using BRARENEX.Workflow.Apis.Models.ServerInfo;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Server information and Windows services of a server named by IP (the local provisioning
    /// server when the IP is empty), read and changed on the server's agent through
    /// IEndpointsTransaction's server-information endpoint. A service change the agent refuses
    /// answers a failed status (409) with the agent's reason; the controller-form methods throw it.
    /// </summary>
    public class ServerInfoTransaction : TransactionBase, IServerInfoTransaction
    {
        /// <summary>
        /// Set from outside after construction. Call uses it on every agent request, so it must be
        /// assigned before any agent method runs.
        /// </summary>
        public IEndpointsTransaction EndpointsTransaction { get; set; }

        public ServerInfoTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Server information

        public ServerInfoDto GetServerInfo(ServerInfoDto serverInfo) => GetServerInfoForService(serverInfo);

        public ServerInfoDto GetServerInfoForService(ServerInfoDto serverInfo, bool isRemote = false)
        {
            // The server record supplies the remote-desktop credentials sent to the agent,
            // together with the caller's Limit and Offset.
            var server = _serversTransaction.GetRdpServer(null, serverInfo.ServerIp);
            return Read(server.ServerIp, isRemote, x => x.GetServerInfo(new ServerInfoPDto
            {
                UserName = server.UsernameRdp, Password = server.PasswordRdp, Limit = serverInfo.Limit, Offset = serverInfo.Offset
            }), x => ToDto(server.ServerIp, x));
        }

        /// <summary>The sessions of the remote-desktop account on the server, a page of them.</summary>
        public ServerInfoDto GetServerSessionInformation(string cacheToken, SessionInformation sessionInformation)
        {
            // Unlike GetServerInfoForService, the credentials come from the caller's
            // SessionInformation, not from a server record.
            return Read(sessionInformation.ServerIp, false, x => x.GetServerInfo(new ServerInfoPDto
            {
                UserName = sessionInformation.UsernameRdp, Password = sessionInformation.PasswordRdp, Limit = sessionInformation.Limit, Offset = sessionInformation.Offset
            }), x => ToDto(sessionInformation.ServerIp, x));
        }

        /// <summary>The machine this API runs on and where it is installed.</summary>
        public SystemInfoDto GetSystemInformation()
        {
            // The values describe the machine and process running this API, not a remote server;
            // no agent is called.
            return new SystemInfoDto
            {
                MachineName = Environment.MachineName,
                OperatingSystem = Environment.OSVersion.ToString(),
                ProcessorCount = Environment.ProcessorCount,
                InstallPath = AppDomain.CurrentDomain.BaseDirectory,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        public SystemInfoDto GetInstallPath(int serverId)
        {
            var server = _serversTransaction.GetServerDetails(serverId);
            // An unknown server id answers 404 without calling any agent.
            return server == null ? Failed(new SystemInfoDto(), HttpStatusCode.NotFound, Common.Constants.HCMessages.SERVERS_NO_SERVER_FOUND) : GetInstallPath(server.Ip);
        }

        public SystemInfoDto GetInstallPath(string serverIp)
        {
            return Status(new SystemInfoDto(), () => new SystemInfoDto { InstallPath = Call(serverIp, x => x.GetInstallerPath()) });
        }

        /// <summary>What the server's agent finds of the web and database backups under the path.</summary>
        public RbxServerSummaryDto AnalyzeRbxServer(RbxBackupPathsDto backupPathsDto)
        {
            return Status(new RbxServerSummaryDto(), () =>
            {
                // The agent's own answer is not kept: the reply carries the backup path that was
                // sent, plus the status of the call.
                Call(backupPathsDto.ServerIp, x => x.RbxAnalyzeWebServer(backupPathsDto.BackupPath, backupPathsDto.WebEnabled, backupPathsDto.DatabaseEnabled));
                return new RbxServerSummaryDto { BackupPath = backupPathsDto.BackupPath };
            });
        }

        #endregion

        #region Windows services

        public SystemServicesDto GetAllsystemServices(string serverIp)
        {
            // Agent faults become a 409 reply here, whereas calling GetAllSystemServices directly
            // lets them propagate.
            return Status(new SystemServicesDto(), () => new SystemServicesDto { SystemServices = GetAllSystemServices(null, serverIp) });
        }

        public List<SystemServiceDto> GetAllSystemServices(string cacheToken, string serverIp)
        {
            // StartupType arrives as a ServiceStartMode number and is turned into its name, so 2
            // gives Automatic and 4 gives Disabled; a number outside the enum prints as the
            // number.
            return Call(serverIp, x => x.GetAllSystemServices()).Services.Select(x => new SystemServiceDto
            {
                ServiceName = x.ServiceName,
                DisplayName = x.DisplayName,
                Status = x.Status,
                StartupType = ((ServiceStartMode)x.StartupType).ToString()
            }).ToList();
        }

        /// <summary>
        /// Each service action sends only the service name and reports the state the agent returns.
        /// </summary>
        public StatusDto StartSystemServices(string serviceName, string serverIp) => Change(serverIp, serviceName, (x, s) => x.StartSystemServices(s));

        public StatusDto StopSystemServices(string serviceName, string serverIp) => Change(serverIp, serviceName, (x, s) => x.StopSystemServices(s));

        public StatusDto PauseSystemServices(string serviceName, string serverIp) => Change(serverIp, serviceName, (x, s) => x.PauseSystemServices(s));

        public StatusDto ContinueSystemServices(string serviceName, string serverIp) => Change(serverIp, serviceName, (x, s) => x.ContinueSystemServices(s));

        public StatusDto RestartSystemServices(string serviceName, string serverIp) => Change(serverIp, serviceName, (x, s) => x.RestartSystemServices(s));

        /// <summary>Sets the start mode, a ServiceStartMode number (2 automatic, 3 manual, 4 disabled).</summary>
        public StatusDto SetServiceStatus(string serviceName, string serverIp, int startupValue)
        {
            return Change(serverIp, serviceName, (x, s) =>
            {
                // The start mode is written into the request object that Change built, before it
                // goes to the agent.
                s.StartupType = startupValue;
                return x.SetServiceStatus(s);
            });
        }

        /// <summary>
        /// These controller-form methods throw InvalidOperationException with the agent's reason
        /// when a change fails, and return nothing otherwise.
        /// </summary>
        public void StartSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo) => Done(StartSystemServices(serviceInfo.ServiceName, serverIp));

        public void StopSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo) => Done(StopSystemServices(serviceInfo.ServiceName, serverIp));

        public void PauseSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo) => Done(PauseSystemServices(serviceInfo.ServiceName, serverIp));

        public void ContinueSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo) => Done(ContinueSystemServices(serviceInfo.ServiceName, serverIp));

        public void RestartSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo) => Done(RestartSystemServices(serviceInfo.ServiceName, serverIp));

        /// <summary>
        /// The fixed modes are ServiceStartMode values (Manual 3, Automatic 2, Disabled 4) sent
        /// through SetServiceStatus.
        /// </summary>
        public void SetServiceStatusManual(string cacheToken, string serverIp, string serviceName) => Done(SetServiceStatus(serviceName, serverIp, (int)ServiceStartMode.Manual));

        public void SetServiceStatusAutomatic(string cacheToken, string serverIp, string serviceName) => Done(SetServiceStatus(serviceName, serverIp, (int)ServiceStartMode.Automatic));

        public void SetServiceStatusDisable(string cacheToken, string serverIp, string serviceName) => Done(SetServiceStatus(serviceName, serverIp, (int)ServiceStartMode.Disabled));

        #endregion

        #region Licence

        /// <summary>Made outside the container (the licence transaction's default).</summary>
        public ServerInfoTransaction() : base(null, nameof(ServerInfoTransaction))
        {
        }

        /// <summary>The local provisioning server with its licence.</summary>
        public ServerDto GetServerInformation() => Licensed(x => x.VendorBindingName == Common.Constants.ProvisioningServerBindings.Local);

        /// <summary>A server with its licence, named by its id, IP or licence GUID; null when there is none.</summary>
        public ServerDto GetServerInformation(string server, bool withLicensingDetail = false) =>
            string.IsNullOrEmpty(server) ? null : Licensed(x => x.Id.ToString() == server || x.Ip == server || x.ServerGuid == server);

        /// <summary>
        /// An empty group GUID answers null without reading any servers; otherwise the first server
        /// in that group is returned.
        /// </summary>
        public ServerDto GetServerInformationByGroupGuid(string groupGuid) =>
            string.IsNullOrEmpty(groupGuid) ? null : Licensed(x => x.GroupGuid == groupGuid);

        /// <summary>Keeps the server's licence members; the server as kept, null when it is not recorded.</summary>
        public ServerDto SaveServerInformation(ServerDto serverDto, bool syncGroup = true)
        {
            // Only the licence members are copied onto the stored row. The DTO itself is returned
            // unchanged, or null when no row has its Id.
            return UpdateServer(serverDto.Id, x =>
            {
                x.LicenseGuid = serverDto.LicenseGuid;
                x.IsLicensedGuidChanged = serverDto.IsLicensedGuidChanged;
                x.ServerGuid = serverDto.ServerGuid;
                x.GroupGuid = serverDto.GroupGuid;
                x.IsClickAndInstallLicense = serverDto.IsClickAndInstallLicense;
                x.HardwareId = serverDto.HardwareId;
                x.ServerMessage = serverDto.ServerMessage;
            }) ? serverDto : null;
        }

        public void UpdateLicenseStatus(int serverId, bool isBlocked) => UpdateServer(serverId, x =>
        {
            // Blocking sets LicenseStatus to true and clears IsClickAndInstallLicense; unblocking
            // does the reverse.
            x.LicenseStatus = isBlocked;
            x.IsClickAndInstallLicense = !isBlocked;
        });

        public void UpdateLicenseKey(int serverId, string licenseKey) => UpdateServer(serverId, x => x.LicenseKey = licenseKey);

        /// <summary>
        /// Features are stored as a JSON array string, such as ["A","B"]; a null list is stored as
        /// the text null.
        /// </summary>
        public void UpdateLicenseFeatures(int serverId, List<string> features) => UpdateServer(serverId, x => x.LicensedFeatures = Newtonsoft.Json.JsonConvert.SerializeObject(features));

        /// <summary>
        /// Falls back to a new servers transaction when none was set, as happens when this class is
        /// built with the parameterless constructor.
        /// </summary>
        public StatusDto DeleteServer(int serverId) => (_serversTransaction ?? new ServersTransaction(null, nameof(ServersTransaction))).DeleteServer(serverId, 0);

        /// <summary>
        /// The filter is a delegate, so the search results are enumerated in memory until the first
        /// match, which alone is mapped to a DTO.
        /// </summary>
        private static ServerDto Licensed(Func<Server, bool> which) => ServersTransaction.Search(null).Where(which).Select(ServersTransaction.ToDto).FirstOrDefault();

        private static bool UpdateServer(int serverId, Action<Server> update)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<Server>();
                // A missing row returns false before Complete, so nothing is written and callers
                // get null or nothing.
                var server = repository.FirstOrDefault(x => x.Id == serverId);
                if (server == null)
                {
                    return false;
                }
                // The change is applied to the loaded entity before Update, so the whole row is
                // written with it.
                update(server);
                repository.Update(server);
                scope.Complete();
                return true;
            }
        }

        #endregion

        #region Helpers

        /// <summary>Calls the agent of the server of the IP (the local provisioning server when it is empty).</summary>
        private T Call<T>(string serverIp, Func<IServerInfoEndpoint, T> call, bool isRemote = false)
        {
            // The IP is resolved through GetRdpServer before the endpoint opens, so callers may
            // pass an empty IP. The endpoint is disposed as soon as call returns, so call must
            // finish all its agent work inside.
            using (var endpoint = EndpointsTransaction.GetServerInfoEndpoint(_serversTransaction.GetRdpServer(null, serverIp).ServerIp, isRemote))
            {
                return call(endpoint);
            }
        }

        private ServerInfoDto Read(string serverIp, bool isRemote, Func<IServerInfoEndpoint, ServerInfoPDto> call, Func<ServerInfoPDto, ServerInfoDto> map)
        {
            // isRemote is passed on to the endpoint factory; map runs after the endpoint is
            // closed, on the data already returned.
            return map(Call(serverIp, call, isRemote));
        }

        private StatusDto Change(string serverIp, string serviceName, Func<IServerInfoEndpoint, SystemServicePDto, SystemServicePDto> change)
        {
            return Status(new StatusDto(), () =>
            {
                // Only ServiceName is set on the request here; change may fill in more, as
                // SetServiceStatus does.
                var service = Call(serverIp, x => change(x, new SystemServicePDto { ServiceName = serviceName }));
                // Builds the message from the agent's reply. For example, a reply of Spooler,
                // Running and start mode 2 reads "Spooler is Running, start mode Automatic".
                return new StatusDto { Message = service.ServiceName + " is " + service.Status + ", start mode " + (ServiceStartMode)service.StartupType };
            });
        }

        /// <summary>The result of the work with a 200 status, or the failure with 409 and the agent's reason.</summary>
        private static T Status<T>(T failed, Func<T> work) where T : StatusDto
        {
            T result;
            // Only WCF faults and communication errors are caught; any other exception passes out
            // of this method.
            try
            {
                result = work();
            }
            catch (Exception ex) when (ex is System.ServiceModel.FaultException || ex is System.ServiceModel.CommunicationException)
            {
                return Failed(failed, HttpStatusCode.Conflict, ex.Message);
            }
            // Code and Success are set after the work returns, overwriting whatever its result
            // carried; the failed object is used only when an error is caught.
            result.Code = ((int)HttpStatusCode.OK).ToString();
            result.Success = true;
            return result;
        }

        private static T Failed<T>(T status, HttpStatusCode code, string message) where T : StatusDto
        {
            // Changes and returns the very instance passed in, rather than a new one.
            status.Code = ((int)code).ToString();
            status.Success = false;
            status.Message = message;
            return status;
        }

        private static void Done(StatusDto status)
        {
            // Turns a failed status into an exception carrying its message; a successful status
            // passes silently.
            if (!status.Success)
            {
                throw new InvalidOperationException(status.Message);
            }
        }

        private static ServerInfoDto ToDto(string serverIp, ServerInfoPDto info)
        {
            return new ServerInfoDto
            {
                ServerIp = serverIp,
                Limit = info.Limit,
                Offset = info.Offset,
                MachineName = info.MachineName,
                OperatingSystem = info.OperatingSystem,
                Sessions = info.Sessions ?? new List<string>()
            };
        }

        #endregion
        #region As ServicesController calls them

        /// <summary>A reseller's server information goes to the panel maker's reseller service, which is not part of this code: nothing is uploaded.</summary>
        public StatusDto SyncReseller() => Status(HttpStatusCode.NotImplemented, "the reseller upload goes to the panel maker's service, which is not part of this code");

        /// <summary>Reads each recorded server's system services through its agent; the servers that did not answer are named.</summary>
        public StatusDto SyncServerDetails()
        {
            // All Server rows are read without a UnitOfWorkScope, and then each is queried on its
            // agent in turn. The services read are discarded; only whether each call succeeded
            // counts.
            var servers = new BRARENEX.DAL.Core.UnitOfWork().Repository<BRARENEX.DAL.Entities.Server>().ToList();
            var failed = new List<string>();
            foreach (var server in servers)
            {
                // Any exception for one server is recorded with that server's name, and the loop
                // goes on to the next server.
                try
                {
                    GetAllSystemServices(null, server.Ip);
                }
                catch (Exception ex)
                {
                    failed.Add(server.Name + ": " + ex.Message);
                }
            }
            // Example: 3 servers with one failing gives 502 and "2 of 3 server(s) read: name:
            // reason". No servers at all gives 200 with "0 of 0 server(s) read".
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, (servers.Count - failed.Count) + " of " + servers.Count + " server(s) read" + (failed.Count == 0 ? "" : ": " + string.Join("; ", failed)));
        }

        #endregion
    }
}
