using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ServerInfo
{
    /// <summary>The service a start, stop, pause, continue, restart or start-mode request names.</summary>
    public class UpdateSystemServiceDto
    {
        [Required]
        public string ServiceName { get; set; }
    }

    /// <summary>A Windows service of a server: its state and its start mode (Automatic, Manual, Disabled).</summary>
    public class SystemServiceDto
    {
        public string ServiceName { get; set; }
        public string DisplayName { get; set; }
        public string Status { get; set; }
        public string StartupType { get; set; }
    }

    public class SystemServicesDto : StatusDto
    {
        public List<SystemServiceDto> SystemServices { get; set; }
    }

    /// <summary>The machine a program runs on, and where it is installed.</summary>
    public class SystemInfoDto : StatusDto
    {
        public string MachineName { get; set; }
        public string OperatingSystem { get; set; }
        public int ProcessorCount { get; set; }
        public string InstallPath { get; set; }
    }

    /// <summary>The server and remote-desktop account whose sessions are read, and the page of them.</summary>
    public class SessionInformation
    {
        public string ServerIp { get; set; }
        public string UsernameRdp { get; set; }
        public string PasswordRdp { get; set; }
        public int Limit { get; set; }
        public int Offset { get; set; }
    }

    /// <summary>A server's address with its remote-desktop account.</summary>
    public class RdpServerDto
    {
        public string ServerIp { get; set; }
        public string UsernameRdp { get; set; }
        public string PasswordRdp { get; set; }
    }
}
