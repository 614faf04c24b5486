// The server-information agent of the stand-in (see Program.cs): the "Windows services" of its server
// are the agent services this stand-in hosts, each with a state and a start mode kept in memory, so
// stopping, starting, pausing or setting the start mode of one changes what is listed.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.ServerInfo;

namespace Agents
{
    public class ServerInfoAgent
    {
        const int Automatic = 2, Disabled = 4;
        readonly Dictionary<string, SystemServicePDto> _services = Names.Map<SystemServicePDto>();

        List<SystemServicePDto> Services()
        {
            foreach (var name in Program.Hosted.Where(n => !_services.ContainsKey(n)))
                _services[name] = new SystemServicePDto { ServiceName = name, DisplayName = "Agent " + name, Status = "Running", StartupType = Automatic };
            return _services.Values.OrderBy(s => s.ServiceName).ToList();
        }

        SystemServicePDto Service(SystemServicePDto input) =>
            Services().FirstOrDefault(s => string.Equals(s.ServiceName, input?.ServiceName, StringComparison.OrdinalIgnoreCase))
            ?? throw new InvalidOperationException("Service " + input?.ServiceName + " was not found on computer " + Environment.MachineName + ".");

        /// <summary>Moves the service from one of the states in from to the state to, as the service controller would.</summary>
        SystemServicePDto Change(SystemServicePDto input, string verb, string to, params string[] from)
        {
            var service = Service(input);
            if (!from.Contains(service.Status))
                throw new InvalidOperationException("Cannot " + verb + " " + service.ServiceName + " service on computer " + Environment.MachineName + ": it is " + service.Status + ".");
            if (to == "Running" && service.StartupType == Disabled)
                throw new InvalidOperationException("Cannot start service " + service.ServiceName + ": it is disabled.");
            service.Status = to;
            return service;
        }

        public ServerInfoPDto GetServerInfo(ServerInfoPDto serverInfo) => new ServerInfoPDto
        {
            UserName = serverInfo?.UserName, Limit = serverInfo?.Limit ?? 0, Offset = serverInfo?.Offset ?? 0,
            MachineName = Environment.MachineName, OperatingSystem = Environment.OSVersion.ToString(), Sessions = new List<string>()
        };

        public SystemServicesPDto GetAllSystemServices() => new SystemServicesPDto { Services = Services() };

        public SystemServicePDto StopSystemServices(SystemServicePDto serviceStatusInfo) => Change(serviceStatusInfo, "stop", "Stopped", "Running", "Paused");

        public SystemServicePDto StartSystemServices(SystemServicePDto serviceStatusInfo) => Change(serviceStatusInfo, "start", "Running", "Stopped");

        public SystemServicePDto PauseSystemServices(SystemServicePDto serviceStatusInfo) => Change(serviceStatusInfo, "pause", "Paused", "Running");

        public SystemServicePDto ContinueSystemServices(SystemServicePDto serviceStatusInfo) => Change(serviceStatusInfo, "continue", "Running", "Paused");

        public SystemServicePDto RestartSystemServices(SystemServicePDto serviceStatusInfo) => Change(serviceStatusInfo, "restart", "Running", "Running", "Stopped");

        public SystemServicePDto SetServiceStatus(SystemServicePDto serviceStatusInfo)
        {
            var service = Service(serviceStatusInfo);
            // Any StartupType value is stored without a check, whereas Windows rejects a start
            // type it does not know.
            service.StartupType = serviceStatusInfo.StartupType;
            return service;
        }

        public string GetInstallerPath() => AppDomain.CurrentDomain.BaseDirectory;
    }
}
