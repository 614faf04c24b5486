using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Constants.Helpers;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The servers as resources of the websites: a website's web server (its Server row), the role
    /// it was given (its ServerRoleSetting row: the resource record) and the sites its web agent
    /// holds (the socket details). The servers are the host's.
    /// </summary>
    public partial class ServersTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public ServerResourceDto GetServerDetailsByWebsiteId(int websiteId, string action) => OfWebsite(websiteId, true);
        public ServerResourceDto GetServerDetailsForSharedSslByWebsiteId(int websiteId, string action) => OfWebsite(websiteId, true);
        public ServerResourceDto GetServerDetailsWithoutClaimsCheck(int? serverId) => serverId == null ? null : Resource(serverId.Value, null, true);
        public ServerResourceDto GetServerModuleById(int serverId) => Resource(serverId, null, false);
        public ServerResourceDto GetServerResourceDetails(int serverId) => Resource(serverId, null, true);
        public ServerResourceDto GetServersByResource(int serverId, string resourceType, int ownerId, int userId) => Resource(serverId, null, false);
        public ServerResourceDto GetTargetServerResourceByWebsiteId(int websiteId, int apiUserId) => OfWebsite(websiteId, false);
        public ServerResourceDto GetTargetServerRoleResourceByWebsiteId(int websiteId) => OfWebsite(websiteId, false);

        public T GetServerSocketState<T>(int serverId) where T : class => Resource(serverId, null, true)?.SocketDetails as T;

        /// <summary>The state is the agent's own: nothing is kept beside it.</summary>
        public void MergeSocketState<T>(ResourceRecordDto resourceRecord, string socketState)
        {
        }

        /// <summary>The resource record is the role's row, which the websites' work does not change.</summary>
        public void SaveResourceChanges(ResourceRecordDto resourceRecord)
        {
        }

        /// <summary>The panel keeps no IP address records of websites: none.</summary>
        public IpAddressRecordDto GetIPAddressRecordDetails(int ipAddressRecordId) => null;

        /// <summary>An address the panel keeps (NatIpAddress rows) of the owner's servers: the panel records none for websites.</summary>
        public bool IsValidIPAddress(int ipAddressId, int ownerId) => false;

        public void ReleaseIpAddress(IpAddressRecordDto ipAddress)
        {
        }

        /// <summary>The website's site is deleted from its web server.</summary>
        public bool RemoveWebsiteFromServersResources(WebsiteDto website, int userId, ServerResourceDto server)
        {
            using (var endpoint = Endpoints.GetWebServerEndpoint(server.Id))
            {
                var answer = endpoint.DeleteWebsite(new WebsitePDto { SiteName = website.DisplayName });
                if (answer == null || !answer.IsSucceed)
                    throw new Exceptions.ApiException("The web server refused: " + string.Join("; ", answer?.Errors ?? new List<string>()), true);
                return true;
            }
        }

        /// <summary>Moving a website between web servers moves its files and site: not offered by the agents.</summary>
        public void TransferWebsite(WebsiteDto website, ServerResourceDto destination, int userId) =>
            throw new Exceptions.ApiException("A website is not moved between web servers here.", true);

        /// <summary>True when the server holds as many sites as a server takes (ConfigConstants.MaxVirtualDirectories).</summary>
        public bool ValidateMaxVirtualDirectories(ServerResourceDto server) =>
            server?.SocketDetails?.VirtualDirectoriesHelper == null || server.SocketDetails.VirtualDirectoriesHelper.GetElementList().Count >= BRARENEX.Workflow.Constants.ConfigConstants.MaxVirtualDirectories;

        public bool ValidateMaxVirtualDirectories(DatacenterDetailsDto datacenter) => ValidateMaxVirtualDirectories(datacenter?.ProximityServer);

        public bool ValidateServerCapacity(ServerResourceDto server) => server?.SocketDetails != null && server.SocketDetails.ServerLoadPercentage < (int)BRARENEX.Workflow.Constants.ServerLoad.Overloaded;

        private ServerResourceDto OfWebsite(int websiteId, bool socket)
        {
            var website = new UnitOfWork().Repository<Website>().FirstOrDefault(x => x.Id == websiteId && !x.LogicallyDeleted);
            return website == null ? null : Resource(website.ServerId, website.ServerRoleId, socket);
        }

        /// <summary>The server with the role row named (else its web server role); its sites when asked; null when there is no such server.</summary>
        private ServerResourceDto Resource(int serverId, int? roleSettingId, bool socket)
        {
            var uow = new UnitOfWork();
            var server = uow.Repository<Server>().FirstOrDefault(x => x.Id == serverId);
            if (server == null)
                return null;
            var webServerRole = uow.Repository<ServerRole>().Where(x => x.Name == ServerRoleNames.WebServer).Select(x => x.Id).FirstOrDefault();
            var setting = uow.Repository<ServerRoleSetting>().Where(x => x.ServerId == serverId).ToList()
                .OrderByDescending(x => x.Id == roleSettingId).ThenByDescending(x => x.ServerRoleId == webServerRole).FirstOrDefault();
            var host = uow.Repository<User>().Where(x => x.IsHost == true).Select(x => x.OwnerId).FirstOrDefault();
            var resource = new ServerResourceDto
            {
                Id = server.Id, Name = server.Name, Hostname = server.Ip, UserID = ApisContext.UserId, Owner = new ResourceOwnerDto { Id = host },
                ResourceRecord = new ResourceRecordDto { ResourceTypeId = setting?.ServerRoleId ?? 0, ResourceId = setting?.Id ?? 0 }
            };
            if (socket)
            {
                using (var endpoint = Endpoints.GetWebServerEndpoint(server.Id))
                {
                    resource.SocketDetails = new WindowsServerHelper
                    {
                        ServerId = server.Id, WebServerType = new WebServerTypeDto { ServerId = server.Id },
                        VirtualDirectoriesHelper = new VirtualDirectoryHelper(endpoint.GetAllWebsites(new WebsitePDto())?.Websites ?? new List<WebsitePDto>()),
                        SharedSslHelpers = new List<string>(), DnsServerHelper = new WinDnsServerHelper { ServerId = server.Id }
                    };
                }
            }
            return resource;
        }
    }
}
