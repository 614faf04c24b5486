// The agents' stand-in. On a real installation agents run on the managed Windows servers (Active
// Directory, Exchange, DNS, Skype for Business, SQL) and command those servers; they are not rebuilt
// here. This one plain console process takes their place: it hosts the WCF service contracts that the
// 004 proxies call (IActiveDirectoryService, IExchangeServerService, IDnsServerService, ISkypeService, ISharePointServerService,
// IDatabasesService, IServerInfoService, IMailServerService, IIOService, IFtpServerService, IWebServerService, IVirtualizationService, ICloudVirtualizationService) over BasicHttpBinding at http://127.0.0.1:<port>/<Service>.svc, keeps its state
// in memory, and answers only for what it models (see the *Agent classes). Any other operation answers
// with a failed StatusPDto, or with a SOAP fault when the operation returns no status: it never reports
// work it did not do. Run: mono stubs/Agents/bin/Agents.exe [port] [IIS configuration file]   (port 8090 by default;
// the web server's sites are read from the file, see WebServerAgent.cs)
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;
using BRARENEX.Common.Provisioning.Dtos;

namespace Agents
{
    public static class Program
    {
        public const int DefaultPort = 8090;

        public static void Main(string[] args)
        {
            WebServerAgent.ConfigFile = args.Length > 1 ? args[1] : null;
            var hosts = Start(args.Length > 0 ? int.Parse(args[0]) : DefaultPort);
            Console.WriteLine("Agents' stand-in listening on " + string.Join(", ", hosts.Select(h => h.BaseAddresses[0])));
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            foreach (var host in hosts) host.Close();
        }

        /// <summary>Opens one service host per agent contract on 127.0.0.1:port.</summary>
        public static ServiceHost[] Start(int port)
        {
            var io = new IOAgent();
            var web = new WebServerAgent(io);
            return new[]
            {
                Open(port, "ActiveDirectoryService", typeof(BRARENEX.Provisioning.Endpoints.ActiveDirectoryService.IActiveDirectoryService), new ActiveDirectoryAgent()),
                Open(port, "ExchangeServerService", typeof(BRARENEX.Provisioning.Endpoints.ExchangeServerService.IExchangeServerService), new ExchangeAgent()),
                Open(port, "DnsServerService", typeof(BRARENEX.Provisioning.Endpoints.DnsServerService.IDnsServerService), new DnsAgent()),
                Open(port, "SkypeService", typeof(BRARENEX.Provisioning.Endpoints.SkypeService.ISkypeService), new SkypeAgent()),
                Open(port, "SharePointServerService", typeof(BRARENEX.Provisioning.Endpoints.SharePointServerService.ISharePointServerService), new SharePointAgent()),
                Open(port, "ServerInfoService", typeof(BRARENEX.Provisioning.Endpoints.ServerInfoService.IServerInfoService), new ServerInfoAgent()),
                Open(port, "IOService", typeof(BRARENEX.Provisioning.Endpoints.IOService.IIOService), io),
                Open(port, "DatabasesService", typeof(BRARENEX.Provisioning.Endpoints.DatabasesService.IDatabasesService), new DatabasesAgent()),
                Open(port, "MailServerService", typeof(BRARENEX.Provisioning.Endpoints.MailServerService.IMailServerService), new MailServerAgent()),
                Open(port, "FtpServerService", typeof(BRARENEX.Provisioning.Endpoints.FtpServerService.IFtpServerService), new FtpServerAgent(web)),
                Open(port, "WebServerService", typeof(BRARENEX.Provisioning.Endpoints.WebServerService.IWebServerService), web),
                Open(port, "Office365Service", typeof(BRARENEX.Provisioning.Endpoints.Office365Service.IOffice365Service), new Office365Agent()),
                Open(port, "VirtualizationService", typeof(BRARENEX.Provisioning.Endpoints.VirtualizationService.IVirtualizationService), new VirtualizationAgent()),
                Open(port, "CloudVirtualizationService", typeof(BRARENEX.Provisioning.Endpoints.CloudVirtualizationService.ICloudVirtualizationService), new CloudVirtualizationAgent()),
            };
        }

        /// <summary>The names of the agent services hosted: the server-information agent lists them.</summary>
        internal static readonly System.Collections.Generic.SortedSet<string> Hosted = new System.Collections.Generic.SortedSet<string>();

        static ServiceHost Open(int port, string name, Type contract, object agent)
        {
            Hosted.Add(name);
            var host = new ServiceHost(new AgentDispatcher(contract, agent), new Uri("http://127.0.0.1:" + port + "/" + name + ".svc"));
            // Mono sends a thrown FaultException as an internal fault: the details carry its message.
            host.Description.Behaviors.Find<System.ServiceModel.Description.ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.AddServiceEndpoint(typeof(IAgentDispatcher), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, "");
            host.Open();
            return host;
        }

        internal static StatusPDto Succeeded() => new StatusPDto { IsSucceed = true };

        internal static StatusPDto Failed(string error)
        {
            var status = new StatusPDto { IsSucceed = false };
            status.Errors.Add(error);
            return status;
        }
    }

    /// <summary>Receives every SOAP request of one contract.</summary>
    [ServiceContract(Namespace = AgentDispatcher.Ns)]
    public interface IAgentDispatcher
    {
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Process(Message request);
    }

    /// <summary>
    /// Reads the operation named by the SOAP action, its parameters as the proxy's data-contract
    /// formatter writes them, and calls the agent's method of the same name and parameters.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class AgentDispatcher : IAgentDispatcher
    {
        public const string Ns = "http://tempuri.org/";
        readonly Type _contract;
        readonly object _agent;

        public AgentDispatcher(Type contract, object agent)
        {
            _contract = contract;
            _agent = agent;
        }

        public Message Process(Message request)
        {
            var action = request.Headers.Action ?? "";
            var name = action.Substring(action.LastIndexOf('/') + 1);
            var operation = _contract.GetMethods().FirstOrDefault(m => m.Name == name);
            if (operation == null)
                throw new FaultException("Unknown operation " + action);

            var parameters = operation.GetParameters();
            var args = new object[parameters.Length];
            using (var reader = request.GetReaderAtBodyContents())
            {
                var empty = reader.IsEmptyElement;
                reader.ReadStartElement(name, Ns);
                while (!empty && reader.IsStartElement())
                {
                    var i = Array.FindIndex(parameters, p => (p.GetCustomAttribute<MessageParameterAttribute>()?.Name ?? p.Name) == reader.LocalName);
                    if (i < 0) { reader.Skip(); continue; }
                    args[i] = new DataContractSerializer(parameters[i].ParameterType, reader.LocalName, Ns).ReadObject(reader, true);
                }
            }

            object result;
            var handler = _agent.GetType().GetMethod(name, parameters.Select(p => p.ParameterType).ToArray());
            if (handler != null)
            {
                // An agent that others share (the file system, the web server) answers one call at a time.
                try { lock (_agent) result = handler.Invoke(_agent, args); }
                catch (TargetInvocationException e) { throw new FaultException(e.InnerException.Message); }
            }
            else if (operation.ReturnType == typeof(StatusPDto))
                result = Program.Failed(name + " is not modelled by the agents' stand-in");
            else
                throw new FaultException(name + " is not modelled by the agents' stand-in");

            return Message.CreateMessage(request.Version, action + "Response", new ReplyWriter(name, operation.ReturnType, result));
        }

        /// <summary>Writes &lt;OpResponse&gt;&lt;OpResult&gt;, the reply form the proxies read.</summary>
        class ReplyWriter : BodyWriter
        {
            readonly string _name;
            readonly Type _type;
            readonly object _result;

            public ReplyWriter(string name, Type type, object result) : base(true)
            {
                _name = name;
                _type = type;
                _result = result;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                writer.WriteStartElement(_name + "Response", Ns);
                if (_type != typeof(void))
                    new DataContractSerializer(_type, _name + "Result", Ns).WriteObject(writer, _result);
                writer.WriteEndElement();
            }
        }
    }
}
