/*
 * Forwards SharePoint site, subsite, user, group and role requests to a remote
 * SharePointServerService client. ConnectTo is the only place the client is assigned, and every
 * other method calls it directly, so calling one first throws NullReferenceException. Inputs and
 * results pass through unchanged, and no exception is caught, so remote faults reach the caller.
 * Creating sites and adding users or groups returns the client's DTO rather than a status, while
 * deletes use their own delete DTOs. Dispose hands the client to AgentConnection.Release.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.SharePoint;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Provisioning.Endpoints.SharePointServerService;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// SharePoint endpoint for a SharePoint server: each operation calls the agent's ISharePointServerService.
    /// </summary>
    public class WinSharePointServerEndpoint : ISharePointServerEndpoint, IDisposable
    {
        /// <summary>
        /// Held across calls and set only in ConnectTo; Dispose does not null it.
        /// </summary>
        SharePointServerServiceClient _client;

        /// <summary>Opens the client to the agent at the address in serviceDetail, replacing a faulted or closed one.</summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // A second ConnectTo with another serviceDetail keeps the current client unless
            // NeedsNew reports it must be replaced.
            if (AgentConnection.NeedsNew(_client))
                _client = new SharePointServerServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "SharePointServerService"));
        }

        /// <summary>
        /// Takes the server settings DTO, as the web application and locale queries also do. The
        /// result is the client's StatusPDto.
        /// </summary>
        public StatusPDto CheckConnectivity(SharePointServerSettingsPDto sharePointSettingsPDto)
        {
            return _client.CheckConnectivity(sharePointSettingsPDto);
        }

        public SharePointWebApplicationListPDto GetSharePointWebApplications(SharePointServerSettingsPDto sharePointSettingsPDto)
        {
            return _client.GetSharePointWebApplications(sharePointSettingsPDto);
        }

        /// <summary>
        /// Templates are requested with a SharePointLocalePDto rather than the server settings.
        /// </summary>
        public SharePointWebTemplateListPDto GetSharePointWebTemplates(SharePointLocalePDto locale)
        {
            return _client.GetSharePointWebTemplates(locale);
        }

        public SharePointLocaleListPDto GetSharePointLocales(SharePointServerSettingsPDto sharePointSettingsPDto)
        {
            return _client.GetSharePointLocales(sharePointSettingsPDto);
        }

        /// <summary>
        /// Returns the client's SharePointSitePDto. CreateSharePointSubSite below takes the same
        /// DTO type but returns only a StatusPDto.
        /// </summary>
        public SharePointSitePDto CreateSharePointSite(SharePointSitePDto sitePDto)
        {
            return _client.CreateSharePointSite(sitePDto);
        }

        /// <summary>
        /// Roles are read per site here. The group and user role queries below take group and user
        /// DTOs instead.
        /// </summary>
        public SharePointRoleListPDto GetSharePointSiteRoles(SharePointSitePDto sitePDto)
        {
            return _client.GetSharePointSiteRoles(sitePDto);
        }

        public StatusPDto CreateSharePointSubSite(SharePointSitePDto sitePDto)
        {
            return _client.CreateSharePointSubSite(sitePDto);
        }

        /// <summary>
        /// Returns the client's SharePointUserPDto. UpdateSharePointUser takes the same type but
        /// returns a StatusPDto.
        /// </summary>
        public SharePointUserPDto AddSharePointUser(SharePointUserPDto user)
        {
            return _client.AddSharePointUser(user);
        }

        /// <summary>
        /// Returns the client's SharePointGroupPDto, so the caller gets the group back as the
        /// client reports it.
        /// </summary>
        public SharePointGroupPDto AddSharePointSiteGroup(SharePointGroupPDto group)
        {
            return _client.AddSharePointSiteGroup(group);
        }

        public SharePointGroupListPDto GetSharePointSiteGroups(SharePointSitePDto site)
        {
            return _client.GetSharePointSiteGroups(site);
        }

        public SharePointUserListPDto GetSharePointGroupUsers(SharePointGroupPDto group)
        {
            return _client.GetSharePointGroupUsers(group);
        }

        public SharePointRoleListPDto GetSharePointGroupRoles(SharePointGroupPDto group)
        {
            return _client.GetSharePointGroupRoles(group);
        }

        /// <summary>
        /// Site and subsite deletion take SharePointSiteDeletePDto, a different type from the
        /// SharePointSitePDto used to create them.
        /// </summary>
        public StatusPDto DeleteSharePointSite(SharePointSiteDeletePDto sitePDto)
        {
            return _client.DeleteSharePointSite(sitePDto);
        }

        public StatusPDto DeleteSharePointSubSite(SharePointSiteDeletePDto sitePDto)
        {
            return _client.DeleteSharePointSubSite(sitePDto);
        }

        public StatusPDto UpdateSharePointUser(SharePointUserPDto user)
        {
            return _client.UpdateSharePointUser(user);
        }

        public SharePointRoleListPDto GetSharePointUserRoles(SharePointUserPDto user)
        {
            return _client.GetSharePointUserRoles(user);
        }

        /// <summary>
        /// Takes the delete DTO and returns the client's StatusPDto.
        /// </summary>
        public StatusPDto DeleteSharePointUser(SharePointUserDeletePDto user)
        {
            return _client.DeleteSharePointUser(user);
        }

        /// <summary>
        /// Takes the same input type as DeleteSharePointUser but calls a separate client operation;
        /// neither method calls the other.
        /// </summary>
        public StatusPDto DeleteSharePointUserFromActiveDirectory(SharePointUserDeletePDto user)
        {
            return _client.DeleteSharePointUserFromActiveDirectory(user);
        }

        public StatusPDto DeleteSharePointGroup(SharePointGroupPDto group)
        {
            return _client.DeleteSharePointGroup(group);
        }

        /// <summary>
        /// Adding and removing group users both take a SharePointGroupPDto, so the users involved
        /// must be carried inside that DTO.
        /// </summary>
        public StatusPDto AddSharePointGroupUsers(SharePointGroupPDto group)
        {
            return _client.AddSharePointGroupUsers(group);
        }

        public StatusPDto RemoveSharePointGroupUsers(SharePointGroupPDto group)
        {
            return _client.RemoveSharePointGroupUsers(group);
        }

        /// <summary>
        /// Roles are sent inside the group DTO, not as a separate argument.
        /// </summary>
        public StatusPDto UpdateSharePointGroupRoles(SharePointGroupPDto group)
        {
            return _client.UpdateSharePointGroupRoles(group);
        }

        public SharePointSiteDetailPDto GetSharePointSiteStats(SharePointSitePDto sitePDto)
        {
            return _client.GetSharePointSiteStats(sitePDto);
        }

        /// <summary>
        /// Lists users per site, taking the same DTO as the site statistics call above.
        /// </summary>
        public SharePointUserListPDto GetSharePointSiteUsers(SharePointSitePDto site)
        {
            return _client.GetSharePointSiteUsers(site);
        }

        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
