using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.WebServer
{
    // What IWebServerTransaction reads from a web server's agent: its IP addresses, its websites and
    // the domain controllers it knows.

    public class ServerIpDto
    {
        public int ServerId { get; set; }
    }

    public class ServerIpsDto : StatusDto
    {
        public IList<string> IpAddresses { get; set; }
    }

    public class ServerWebsiteDto
    {
        public int ServerId { get; set; }
        public string WebServerConfigFile { get; set; }
    }

    public class ServerWebsitesDto : StatusDto
    {
        public IList<string> Websites { get; set; }
    }

    public class DomainControllerDto
    {
        public int ServerId { get; set; }
        public string Name { get; set; }
    }
}
