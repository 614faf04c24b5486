/*
 * Answers three questions about one web server. Each method opens the server's agent through
 * Endpoints by server id, makes one call and disposes the agent. Each answer is wrapped by Status
 * with 200. A null answer from the agent becomes an empty list, so callers never get a null list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Workflow.Apis.Models.IO;
using BRARENEX.Workflow.Apis.Models.WebServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>What a web server's agent (IWebServerEndpoint) tells of it: its IP addresses, the sites of its configuration file, its domain controllers.</summary>
    public class WebServerTransaction : HostingTransactionBase, IWebServerTransaction
    {
        public WebServerTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public ServerIpsDto GetServerIpsList(ServerIpDto serverIpDto)
        {
            using (var webServer = Endpoints.GetWebServerEndpoint(serverIpDto.ServerId))
            {
                // A null answer or a null IpAddresses gives an empty list.
                return Status(new ServerIpsDto { IpAddresses = webServer.GetServerIpList(new Common.Provisioning.Dtos.WebServer.ServerIpPDto())?.IpAddresses ?? new List<string>() }, HttpStatusCode.OK, null);
            }
        }

        public ServerWebsitesDto GetServerWebsites(ServerWebsiteDto serverWebsiteDto)
        {
            using (var webServer = Endpoints.GetWebServerEndpoint(serverWebsiteDto.ServerId))
            {
                // Only each site's SiteName is kept. A null answer or null Websites gives an empty
                // list.
                var sites = webServer.GetServerWebsites(serverWebsiteDto.WebServerConfigFile)?.Websites ?? new List<Common.Provisioning.Dtos.WebServer.WebsitePDto>();
                return Status(new ServerWebsitesDto { Websites = sites.Select(x => x.SiteName).ToList() }, HttpStatusCode.OK, null);
            }
        }

        /// <summary>The agents name no domain controllers (their answer carries none): an empty list.</summary>
        public DomainControllersDto GetDomainControllers(DomainControllerDto serverWebsiteDto)
        {
            using (var webServer = Endpoints.GetWebServerEndpoint(serverWebsiteDto.ServerId))
            {
                // The agent is still called and its answer is dropped, so only an exception from
                // the call reaches the caller.
                webServer.GetDomainControllers();
                return Status(new DomainControllersDto { DomainControllersList = new List<DomainControllerDto>() }, HttpStatusCode.OK, null);
            }
        }
    }
}
