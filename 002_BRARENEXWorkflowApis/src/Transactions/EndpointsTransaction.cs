/*
 * Builds Windows provisioning endpoints and connects each to one server's agent before returning
 * it. Every getter follows the same path. A server row is found by IP, by id or through a server
 * role's binding, and each lookup throws when nothing matches. Agent then turns that row into a
 * ServiceDetailDto holding a host, a port and a chosen credential, and ConnectTo hands that to the
 * new endpoint. The isRemote flag, fixed per getter or passed by the caller, picks which of the
 * server's credentials is preferred. A few members return unconnected endpoint objects or always
 * throw.
 */
using System;
using System.Configuration;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Provisioning.Endpoints.Windows;
using BRARENEX.Workflow.Apis.Models.ServerInfo;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Hands out the provisioning endpoints of a server, connected to the agent of that server. The
    /// server comes from the server rows (by IP, by id, or through a server role's binding); the
    /// agent is reached at the server's IP unless the "AgentHost" setting names another host, on the
    /// port of the "AgentPort" setting (AgentConnection.DefaultPort when unset). Endpoint kinds with
    /// no agent contract in the code base throw NotSupportedException.
    /// </summary>
    public class EndpointsTransaction : TransactionBase, IEndpointsTransaction
    {
        /// <summary>
        /// Runs without an error logger: the base receives null for it.
        /// </summary>
        public EndpointsTransaction() : base(null, "EndpointsTransaction")
        {
        }

        public EndpointsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The rows are read inside the caller's scope: UnitOfWork joins the ambient one.
        /// </summary>
        public EndpointsTransaction(UnitOfWorkScope scope) : this()
        {
        }

        #region Endpoints with an agent contract

        /// <summary>
        /// Defaults to isRemote true, so Agent prefers the server's credential flagged for remote
        /// PowerShell.
        /// </summary>
        public IActiveDirectoryEndpoint GetActiveDirectoryEndpoint(string serverIp, bool isRemote = true)
        {
            var endpoint = new WinActiveDirectoryEndpoint();
            // ServerByIp throws before any endpoint is connected when no server row has exactly
            // this IP.
            endpoint.ConnectTo(Agent(ServerByIp(serverIp), isRemote));
            return endpoint;
        }
        /// <summary>
        /// Only the IP is taken from the DTO, so the remote credential is preferred through the
        /// default of the string overload.
        /// </summary>
        public IActiveDirectoryEndpoint GetActiveDirectoryEndpoint(ServerDto serverDetails) => GetActiveDirectoryEndpoint(serverDetails.Ip);

        /// <summary>
        /// Always asks Agent for the local credential (isRemote false); the caller cannot choose.
        /// </summary>
        public ISharePointServerEndpoint GetSharePointServerEndpoint(string serverIp)
        {
            var endpoint = new WinSharePointServerEndpoint();
            endpoint.ConnectTo(Agent(ServerByIp(serverIp), false));
            return endpoint;
        }

        public IExchangeServerEndpoint GetExchangeServerEndpoint(string serverIp)
        {
            var endpoint = new WinExchangeServerEndpoint();
            endpoint.ConnectTo(Agent(ServerByIp(serverIp), false));
            return endpoint;
        }
        /// <summary>
        /// Passes only the IP, so the lookup runs against the server rows again rather than
        /// trusting the rest of the DTO.
        /// </summary>
        public IExchangeServerEndpoint GetExchangeServerEndpoint(ServerDto serverDetails) => GetExchangeServerEndpoint(serverDetails.Ip);

        public IDnsServerEndpoint GetDnsServerEndpoint(int serverId)
        {
            var endpoint = new WinDnsServerEndpoint();
            endpoint.ConnectTo(Agent(ServerById(serverId), false));
            return endpoint;
        }

        public ISkypeEndpoint GetSkypeEndpoint(string serverIp)
        {
            var endpoint = new WinSkypeEndpoint();
            endpoint.ConnectTo(Agent(ServerByIp(serverIp), false));
            return endpoint;
        }
        /// <summary>
        /// Finds the server through the role's binding (see ServerByRole), so a role with no
        /// binding lands on the local provisioning server.
        /// </summary>
        public ISkypeEndpoint GetSkypeEndpoint(int serverRoleId, bool isRemote)
        {
            var endpoint = new WinSkypeEndpoint();
            endpoint.ConnectTo(Agent(ServerByRole(serverRoleId), isRemote));
            return endpoint;
        }
        public ISkypeEndpoint GetSkypeEndpoint(ServerDto serverDetails) => GetSkypeEndpoint(serverDetails.Ip);
        /// <summary>
        /// A role id alone means the local credential.
        /// </summary>
        public ISkypeEndpoint GetSkypeEndpoint(int serverRoleId) => GetSkypeEndpoint(serverRoleId, false);

        /// <summary>
        /// Each read returns a new instance that is not connected to any agent.
        /// </summary>
        public SkypeLocationPolicyEndpoint SkypeLocationPolicyPolicy => new SkypeLocationPolicyEndpoint();

        public IDatabasesEndpoint GetDatabasesEndpoint(string serverIp)
        {
            var endpoint = new WinDatabasesEndpoint();
            endpoint.ConnectTo(Agent(ServerByIp(serverIp), false));
            return endpoint;
        }
        /// <summary>
        /// Without isRemote the local credential is preferred.
        /// </summary>
        public IDatabasesEndpoint GetDatabasesEndpoint(int serverId) => GetDatabasesEndpoint(serverId, false);
        public IDatabasesEndpoint GetDatabasesEndpoint(int serverId, bool isRemote)
        {
            var endpoint = new WinDatabasesEndpoint();
            endpoint.ConnectTo(Agent(ServerById(serverId), isRemote));
            return endpoint;
        }

        /// <summary>
        /// The web server's (IIS) agent. The server rows name no operating system and only Windows
        /// servers run an agent, so every web server is reached through WinWebServerEndpoint.
        /// </summary>
        public IWebServerEndpoint GetWebServerEndpoint(int serverId)
        {
            var endpoint = new WinWebServerEndpoint();
            endpoint.ConnectTo(Agent(ServerById(serverId), false));
            return endpoint;
        }
        public IWebServerEndpoint GetWebServerEndpoint(string serverIp)
        {
            var endpoint = new WinWebServerEndpoint();
            endpoint.ConnectTo(Agent(ServerByIp(serverIp), false));
            return endpoint;
        }

        /// <summary>
        /// Unlike GetActiveDirectoryEndpoint, isRemote defaults to false here.
        /// </summary>
        public IServerInfoEndpoint GetServerInfoEndpoint(string serverIp, bool isRemote = false)
        {
            var endpoint = new WinServerInfoEndpoint();
            endpoint.ConnectTo(Agent(ServerByIp(serverIp), isRemote));
            return endpoint;
        }
        public IServerInfoEndpoint GetServerInfoEndpoint(int serverId, bool isRemote = false)
        {
            var endpoint = new WinServerInfoEndpoint();
            endpoint.ConnectTo(Agent(ServerById(serverId), isRemote));
            return endpoint;
        }
        public IServerInfoEndpoint GetServerInfoEndpoint(ServerDto serverDetails) => GetServerInfoEndpoint(serverDetails.Ip);

        /// <summary>The user name and password given, when given, replace the server's credential.</summary>
        public IIOEndpoint GetIOEndpoint(string serverIp, string userName = "", string userPasword = "")
        {
            // The agent details are built first so the caller's credential can overwrite the one
            // read from the server row.
            var agent = Agent(ServerByIp(serverIp), false);
            // The password is replaced together with the user name, even when userPasword is
            // empty; an empty user name keeps the server's credential pair whole.
            if (!string.IsNullOrEmpty(userName))
            {
                agent.UserName = userName;
                agent.Password = userPasword;
            }
            var endpoint = new WinIOEndpoint();
            endpoint.ConnectTo(agent);
            return endpoint;
        }
        public IIOEndpoint GetIOEndpoint(int serverId) => GetIOEndpoint(serverId, false);
        public IIOEndpoint GetIOEndpoint(int serverId, bool isRemote)
        {
            var endpoint = new WinIOEndpoint();
            endpoint.ConnectTo(Agent(ServerById(serverId), isRemote));
            return endpoint;
        }
        public IIOEndpoint GetIOEndpoint(ServerDto serverDetails) => GetIOEndpoint(serverDetails.Ip);
        /// <summary>
        /// Takes the IP from ServerIp, so the row is looked up by address, not by any id the DTO
        /// carries.
        /// </summary>
        public IServerInfoEndpoint GetServerInfoEndpoint(ServerInfoDto serverInfo) => GetServerInfoEndpoint(serverInfo.ServerIp);

        public IMailServerEndpoint GetMailServerEndpoint(int serverId)
        {
            var endpoint = new WinMailServerEndpoint();
            endpoint.ConnectTo(Agent(ServerById(serverId), false));
            return endpoint;
        }

        public IFtpServerEndpoint GetFtpEndpoint(int serverId)
        {
            var endpoint = new WinFtpServerEndpoint();
            endpoint.ConnectTo(Agent(ServerById(serverId), false));
            return endpoint;
        }

        /// <summary>The Office 365 partner service, reached at the address of the Office 365 server.</summary>
        public Helpers.Office365ExchangeServer ExchangeServer => new Helpers.Office365ExchangeServer();

        /// <summary>
        /// With no IP given, the lookup still requires a server row whose Ip equals the argument
        /// exactly, or it throws.
        /// </summary>
        public IOffice365Endpoint GetOffice365Endpoint(string serverIp = "")
        {
            var endpoint = new WinOffice365Endpoint();
            endpoint.ConnectTo(Agent(ServerByIp(serverIp), false));
            return endpoint;
        }

        #endregion

        #region Endpoints without an agent contract

        /// <summary>
        /// A new, unconnected instance on every read.
        /// </summary>
        public ILicenseEndpoint LicenseEndpoint => new LicenseEndpoint();

        /// <summary>
        /// The IP overload always prefers the remote credential; it takes no isRemote argument.
        /// </summary>
        public IVirtualizationEndpoint GetVirtualizationEndpoint(string serverIp)
        {
            var endpoint = new WinVirtualizationEndpoint();
            endpoint.ConnectTo(Agent(ServerByIp(serverIp), true));
            return endpoint;
        }
        public IVirtualizationEndpoint GetVirtualizationEndpoint(int serverId, bool isRemote = true)
        {
            var endpoint = new WinVirtualizationEndpoint();
            endpoint.ConnectTo(Agent(ServerById(serverId), isRemote));
            return endpoint;
        }
        /// <summary>
        /// Goes through the IP overload, so the remote credential is preferred.
        /// </summary>
        public IVirtualizationEndpoint GetVirtualizationEndpoint(ServerDto serverDetails) => GetVirtualizationEndpoint(serverDetails.Ip);
        public IVirtualizationEndpoint GetFailoverClusterEndpoint(string clusterIp, string userName, string password)
        {
            var endpoint = new WinVirtualizationEndpoint();
            // The in-memory row is never looked up and carries no credential, so the user name and
            // password come only from the arguments. The host is the cluster IP unless AgentHost
            // is set.
            var agent = Agent(new Server { Ip = clusterIp }, true);
            agent.UserName = userName;
            agent.Password = password;
            endpoint.ConnectTo(agent);
            return endpoint;
        }
        /// <summary>
        /// Every call throws NotSupportedException; no endpoint object is created.
        /// </summary>
        public ILoggingEndpoint GetLoggingEndpoint(string serverIp) => throw NoAgent("logging");
        public ILoggingEndpoint GetLoggingEndpoint(ServerDto serverDetails) => throw NoAgent("logging");

        /// <summary>The cloud agent, which no server row names: the clouds are reached through the agent at AgentHost.</summary>
        public ICloudVirtualizationEndpoint GetCloudVirtualizationEndpoint()
        {
            var endpoint = new WinCloudVirtualizationEndpoint();
            // A blank row: no credential is found, and without an AgentHost setting the host name
            // would be the row's unset Ip.
            endpoint.ConnectTo(Agent(new Server(), false));
            return endpoint;
        }

        /// <summary>
        /// The kind is inserted into the message so the caller can see which endpoint was refused.
        /// </summary>
        static NotSupportedException NoAgent(string kind) => new NotSupportedException("No " + kind + " endpoint: its agent contract is not in the code base");

        #endregion

        #region Server rows

        /// <summary>
        /// Exact, case-sensitive IP match taking the first row the query yields. A missing row
        /// surfaces as a plain Exception carrying SERVERS_NO_SERVER_FOUND.
        /// </summary>
        Server ServerByIp(string serverIp) => Servers().FirstOrDefault(x => x.Ip == serverIp) ?? throw new Exception(HCMessages.SERVERS_NO_SERVER_FOUND);

        Server ServerById(int serverId) => Servers().FirstOrDefault(x => x.Id == serverId) ?? throw new Exception(HCMessages.SERVERS_NO_SERVER_FOUND);

        /// <summary>
        /// The server of a role is the one whose vendor binding is the role's binding; a role
        /// without a binding is served by the local provisioning server.
        /// </summary>
        Server ServerByRole(int serverRoleId)
        {
            // The binding is included in the query so its name can be read below without a second
            // load. An unknown role id throws the same not-found message as a missing server.
            var role = new UnitOfWork().Repository<ServerRole>().GetWithInclude(x => x.Binding).FirstOrDefault(x => x.Id == serverRoleId)
                ?? throw new Exception(HCMessages.SERVERS_NO_SERVER_FOUND);
            var bindingName = role.Binding != null ? role.Binding.Name : ProvisioningServerBindings.Local;
            // When several servers share the binding name, the first row the query yields wins.
            return Servers().FirstOrDefault(x => x.VendorBindingName == bindingName) ?? throw new Exception(HCMessages.SERVERS_NO_SERVER_FOUND);
        }

        /// <summary>
        /// Each call opens a new UnitOfWork. It includes ServerCredential so that Agent can choose
        /// a credential from the same rows without another query.
        /// </summary>
        static IQueryable<Server> Servers() => new UnitOfWork().Repository<Server>().GetWithInclude(x => x.ServerCredential);

        /// <summary>
        /// The address of the server's agent, with the server's credential for the remote or local
        /// role when it has one.
        /// </summary>
        static ServiceDetailDto Agent(Server server, bool isRemote)
        {
            // Picks the first credential whose IsRemotePowerShellEnabled equals isRemote, else any
            // first credential, else none. Example: a server with only a local credential, asked
            // with isRemote true, still gets that local credential. A server with none gets null
            // user and password.
            var credential = server.ServerCredential?.FirstOrDefault(x => x.IsRemotePowerShellEnabled == isRemote) ?? server.ServerCredential?.FirstOrDefault();
            // Both settings are read on every call. An empty or missing AgentHost keeps the
            // server's own IP as the host.
            var agentHost = ConfigurationManager.AppSettings["AgentHost"];
            var agentPort = ConfigurationManager.AppSettings["AgentPort"];
            // AgentPort "8443" becomes port 8443, while an unset one gives
            // AgentConnection.DefaultPort. A non-numeric value makes int.Parse throw a
            // FormatException.
            return new ServiceDetailDto
            {
                HostName = string.IsNullOrEmpty(agentHost) ? server.Ip : agentHost,
                Port = string.IsNullOrEmpty(agentPort) ? AgentConnection.DefaultPort : int.Parse(agentPort),
                UserName = credential?.UserName,
                Password = credential?.Password
            };
        }

        #endregion
    }
}
