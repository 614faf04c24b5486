using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.ServerInfo
{
    /// <summary>
    /// The server-info query: the server's IP and the page of sessions; the answer adds the
    /// machine and its sessions.
    /// </summary>
    public class ServerInfoDto
    {
        public string ServerIp { get; set; }
        public int Limit { get; set; }
        public int Offset { get; set; }
        public string MachineName { get; set; }
        public string OperatingSystem { get; set; }
        public List<string> Sessions { get; set; }
    }
}
