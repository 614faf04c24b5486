/*
 * Declares queries for a web server's IP addresses, websites and domain controllers, each taking
 * one DTO and returning a list DTO.
 */
using BRARENEX.Workflow.Apis.Models.IO;
using BRARENEX.Workflow.Apis.Models.WebServer;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IWebServerTransaction
    {
        ServerIpsDto GetServerIpsList(ServerIpDto serverIpDto);
        ServerWebsitesDto GetServerWebsites(ServerWebsiteDto serverWebsiteDto);
        DomainControllersDto GetDomainControllers(DomainControllerDto serverWebsiteDto);
    }
}
