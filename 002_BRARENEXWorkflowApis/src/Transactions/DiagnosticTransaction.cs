using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Models.Diagnostic;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB.Data;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// System diagnostics, each check as seen from the machine the API runs on (the primary
    /// server). An item that cannot be reached or queried from here is reported as such, never as
    /// running. A group's Success is true only when every item in it succeeded; its Code is the
    /// HTTP status the check answers with (404 for an unknown control server).
    /// </summary>
    public class DiagnosticTransaction : TransactionBase, IDiagnosticTransaction
    {
        public const string Ok = "OK";
        public const string Running = "Running";
        public const string Listening = "Listening";
        public const string NotListening = "Not Listening";
        public const string Connected = "Connected";
        public const string Configured = "Configured";
        public const string NotConfigured = "Not Configured";
        public const string Reachable = "Reachable";
        public const string Unreachable = "Unreachable";
        public const string NotAvailable = "Not Available";
        public const string Failed = "Failed";

        private const string ConnectionStringName = "BRARENEX";
        private const int ProbeTimeoutMs = 2000;

        public DiagnosticTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// COM components are activated through the Windows registry; where unmanaged activation
        /// is not supported the item is not available.
        /// </summary>
        public DiagnosticItems GetComComponentsDetail()
        {
            var items = Group("COM Components");
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Add(items, "COM activation", true, Ok, "Unmanaged activation is supported on " + Environment.MachineName);
            }
            else
            {
                Add(items, "COM activation", false, NotAvailable, "Unmanaged (COM) activation is not supported on " + Environment.OSVersion);
            }
            return Done(items);
        }

        /// <summary>
        /// The database of the "BRARENEX" connection string: its settings (no password), whether
        /// it answers a query through the data layer, and its version.
        /// </summary>
        public DiagnosticItems GetDatabaseInfo()
        {
            var items = Group("Database");
            var config = GetDatabaseConfig();
            if (config == null)
            {
                Add(items, "Connection string", false, NotConfigured, "No connection string named " + ConnectionStringName);
                return Done(items);
            }
            Add(items, "Database server", true, Configured, config.DbServerName);
            Add(items, "Database name", true, Configured, config.DbName);
            Add(items, "Database user", true, Configured, config.DbServerUserName);
            try
            {
                int servers;
                using (var scope = new UnitOfWorkScope())
                {
                    servers = new UnitOfWork().Repository<Server>().Count();
                    scope.Complete();
                }
                Add(items, "Connection", true, Connected, servers + " server(s) recorded");
                using (var db = new DataConnection(DatabaseSchema.Options))
                {
                    Add(items, "Database version", true, Ok, db.Execute<string>("SELECT VERSION()"));
                }
            }
            catch (Exception ex)
            {
                Add(items, "Connection", false, Failed, ex.GetBaseException().Message);
            }
            return Done(items);
        }

        /// <summary>
        /// General info is gathered on the control server itself. The API reads it for the
        /// machine it runs on (controlServerId 0, the primary server); another control server is
        /// reached by no code here, so its items are unreachable.
        /// </summary>
        public DiagnosticItems GetGeneralInfo(int controlServerId)
        {
            var items = Group("General");
            if (controlServerId > 0)
            {
                var server = ControlServer(controlServerId);
                if (server == null)
                {
                    return NotFound(items, "control server not found");
                }
                Add(items, server.Name, false, Unreachable, server.Ip + ": general info is read on the control server; it is not reachable from " + Environment.MachineName);
                return Done(items);
            }
            Add(items, "Machine name", true, Ok, Environment.MachineName);
            Add(items, "Operating system", true, Ok, Environment.OSVersion + (Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)"));
            Add(items, "Runtime", true, Ok, (Type.GetType("Mono.Runtime") != null ? "Mono " : ".NET ") + Environment.Version);
            Add(items, "Processors", true, Ok, Environment.ProcessorCount.ToString());
            Add(items, "API process up since", true, Ok, System.Diagnostics.Process.GetCurrentProcess().StartTime.ToUniversalTime().ToString("u"));
            return Done(items);
        }

        /// <summary>
        /// The API answers (it runs this check) with its version; the portal's address is read
        /// from the FrontEndWebsiteUrl setting when the API has one; the settings the API needs
        /// are reported as configured or not, never with their values.
        /// </summary>
        public DiagnosticItems GetHcPortalAndApiInfo()
        {
            var items = Group("Portal and API");
            Add(items, "API", true, Running, "Version " + typeof(DiagnosticTransaction).Assembly.GetName().Version + " at " + AppDomain.CurrentDomain.BaseDirectory);
            var portalUrl = ConfigurationManager.AppSettings["FrontEndWebsiteUrl"];
            Add(items, "Portal URL", !string.IsNullOrEmpty(portalUrl), string.IsNullOrEmpty(portalUrl) ? NotConfigured : Configured, portalUrl ?? "The API has no FrontEndWebsiteUrl setting");
            foreach (var key in new[] { "EncryptionKey", "AgentHost", "AgentPort" })
            {
                var configured = !string.IsNullOrEmpty(ConfigurationManager.AppSettings[key]);
                Add(items, key, configured, configured ? Configured : NotConfigured, key + " setting");
            }
            return Done(items);
        }

        /// <summary>
        /// The Windows services of this machine; where the service manager cannot be queried the
        /// item is not available.
        /// </summary>
        public DiagnosticItems GetWindowsServicesDetails()
        {
            var items = Group("Windows Services");
            try
            {
                foreach (var service in ServiceController.GetServices())
                {
                    var running = service.Status == ServiceControllerStatus.Running;
                    Add(items, service.ServiceName, running, service.Status.ToString(), service.DisplayName);
                }
            }
            catch (Exception ex) when (ex is NotImplementedException || ex is PlatformNotSupportedException || ex is InvalidOperationException)
            {
                Add(items, "Service manager", false, NotAvailable, "Windows services cannot be queried on " + Environment.OSVersion);
            }
            return Done(items);
        }

        /// <summary>
        /// The agents (WCF services) of the recorded servers, one item per agent address, each
        /// listening or not.
        /// </summary>
        public DiagnosticItems GetWorkerServicesDetails()
        {
            var items = Group("WCF Services");
            foreach (var agent in GetServers().Select(AgentAddress).Distinct())
            {
                var listening = IsListening(agent.Item1, agent.Item2);
                Add(items, "Agent " + agent.Item1 + ":" + agent.Item2, listening, listening ? Listening : NotListening, null);
            }
            return Done(items);
        }

        /// <summary>
        /// The ports of the database and of the agents when they are on this machine, listening or
        /// not among this host's TCP listeners.
        /// </summary>
        public DiagnosticItems GetPortDetails()
        {
            var items = Group("Ports");
            var ports = new List<Tuple<string, int>>();
            var config = GetDatabaseConfig();
            int port;
            if (config != null && IsLocal(config.DbServerName))
            {
                ports.Add(Tuple.Create("Database", config.DbPort));
            }
            var agentHost = ConfigurationManager.AppSettings["AgentHost"];
            if (IsLocal(agentHost) && int.TryParse(ConfigurationManager.AppSettings["AgentPort"], out port))
            {
                ports.Add(Tuple.Create("Agent", port));
            }
            var listeners = new HashSet<int>(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(x => x.Port));
            foreach (var item in ports)
            {
                var listening = listeners.Contains(item.Item2);
                Add(items, item.Item1 + " port " + item.Item2, listening, listening ? Listening : NotListening, null);
            }
            return Done(items);
        }

        /// <summary>
        /// The task scheduler runs on the control server, which no code here reaches: the item is
        /// unreachable.
        /// </summary>
        public DiagnosticItems GetTaskSchedulerDetails(int controlServerId)
        {
            var items = Group("Task Scheduler");
            var server = ControlServer(controlServerId);
            if (server == null)
            {
                return NotFound(items, "control server not found");
            }
            Add(items, server.Name, false, Unreachable, server.Ip + ": the task scheduler of the control server is not reachable from " + Environment.MachineName);
            return Done(items);
        }

        /// <summary>
        /// The recorded servers: name, address and whether their agent is reachable.
        /// </summary>
        public DiagnosticItems GetServerDetails()
        {
            var items = Group("Servers");
            var probed = new Dictionary<Tuple<string, int>, bool>();
            foreach (var server in GetServers())
            {
                var agent = AgentAddress(server);
                bool reachable;
                if (!probed.TryGetValue(agent, out reachable))
                {
                    probed[agent] = reachable = IsListening(agent.Item1, agent.Item2);
                }
                Add(items, server.Name, reachable, reachable ? Reachable : Unreachable,
                    server.Ip + (string.IsNullOrEmpty(server.Domain) ? "" : " (" + server.Domain + ")"));
            }
            return Done(items);
        }

        #region Helpers

        private static DiagnosticItems Group(string heading)
        {
            return new DiagnosticItems { Heading = heading };
        }

        private static void Add(DiagnosticItems items, string name, bool success, string status, string description)
        {
            items.Items.Add(new DiagnosticItemDetailDto { ComponentName = name, Success = success, Status = status, Description = description });
        }

        private static DiagnosticItems Done(DiagnosticItems items)
        {
            items.Code = ((int)HttpStatusCode.OK).ToString();
            items.Success = items.Items.All(x => x.Success);
            return items;
        }

        private static DiagnosticItems NotFound(DiagnosticItems items, string message)
        {
            items.Code = ((int)HttpStatusCode.NotFound).ToString();
            items.Success = false;
            items.Message = message;
            return items;
        }

        /// <summary>The control server of that id: a recorded server, as `GET control-servers` lists them (null when there is none).</summary>
        private static Server ControlServer(int controlServerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var server = new UnitOfWork().Repository<Server>().FirstOrDefault(x => x.Id == controlServerId);
                scope.Complete();
                return server;
            }
        }

        private static List<Server> GetServers()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var servers = new UnitOfWork().Repository<Server>().OrderBy(x => x.Id).ToList();
                scope.Complete();
                return servers;
            }
        }

        /// <summary>
        /// Where a server's agent is reached, as EndpointsTransaction reaches it: the server's IP
        /// unless the AgentHost setting names another host, on the AgentPort setting's port.
        /// </summary>
        private static Tuple<string, int> AgentAddress(Server server)
        {
            var agentHost = ConfigurationManager.AppSettings["AgentHost"];
            var agentPort = ConfigurationManager.AppSettings["AgentPort"];
            return Tuple.Create(string.IsNullOrEmpty(agentHost) ? server.Ip : agentHost,
                string.IsNullOrEmpty(agentPort) ? AgentConnection.DefaultPort : int.Parse(agentPort));
        }

        private static bool IsListening(string host, int port)
        {
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }
            try
            {
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync(host, port).Wait(ProbeTimeoutMs) && client.Connected;
                }
            }
            catch (Exception ex) when (ex is AggregateException || ex is SocketException)
            {
                return false;
            }
        }

        private static bool IsLocal(string host)
        {
            IPAddress address;
            return host == "localhost" || (IPAddress.TryParse(host, out address) && IPAddress.IsLoopback(address));
        }

        private sealed class DatabaseConfig : HcDatabaseConfigDto
        {
            public int DbPort { get; set; }
        }

        /// <summary>The server, database and user of the connection string; no password.</summary>
        private static DatabaseConfig GetDatabaseConfig()
        {
            var connectionString = ConfigurationManager.ConnectionStrings[ConnectionStringName]?.ConnectionString;
            if (string.IsNullOrEmpty(connectionString))
            {
                return null;
            }
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object server, database, user, port;
            builder.TryGetValue("Server", out server);
            builder.TryGetValue("Database", out database);
            builder.TryGetValue("User ID", out user);
            builder.TryGetValue("Port", out port);
            int dbPort;
            return new DatabaseConfig
            {
                DbServerName = server as string,
                DbName = database as string,
                DbServerUserName = user as string,
                DbPort = int.TryParse(port as string, out dbPort) ? dbPort : 3306
            };
        }

        #endregion
    }
}
