/*
 * Declares a disposable contract for SharePoint provisioning: checking connectivity, listing web
 * applications, locales and templates, and creating, reading, changing and deleting sites,
 * subsites, users and groups with their roles. ConnectTo is the only member taking a
 * ServiceDetailDto. Each other member takes exactly one PDto and returns either a StatusPDto or a
 * single or list PDto.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.SharePoint;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    public interface ISharePointServerEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);

        StatusPDto CheckConnectivity(SharePointServerSettingsPDto sharePointSettingsPDto);
        SharePointWebApplicationListPDto GetSharePointWebApplications(SharePointServerSettingsPDto sharePointSettingsPDto);
        /// <summary>
        /// Unlike the neighbouring list reads, this one takes a SharePointLocalePDto rather than
        /// SharePointServerSettingsPDto.
        /// </summary>
        SharePointWebTemplateListPDto GetSharePointWebTemplates(SharePointLocalePDto locale);
        SharePointLocaleListPDto GetSharePointLocales(SharePointServerSettingsPDto sharePointSettingsPDto);
        SharePointSitePDto CreateSharePointSite(SharePointSitePDto sitePDto);

        SharePointRoleListPDto GetSharePointSiteRoles(SharePointSitePDto sitePDto);

        StatusPDto CreateSharePointSubSite(SharePointSitePDto sitePDto);
        SharePointUserPDto AddSharePointUser(SharePointUserPDto user);
        SharePointGroupPDto AddSharePointSiteGroup(SharePointGroupPDto group);
        SharePointGroupListPDto GetSharePointSiteGroups(SharePointSitePDto site);
        SharePointUserListPDto GetSharePointGroupUsers(SharePointGroupPDto group);
        SharePointRoleListPDto GetSharePointGroupRoles(SharePointGroupPDto group);
        /// <summary>
        /// Site and subsite deletion take SharePointSiteDeletePDto, a different type from the
        /// SharePointSitePDto used to create them.
        /// </summary>
        StatusPDto DeleteSharePointSite(SharePointSiteDeletePDto sitePDto);
        StatusPDto DeleteSharePointSubSite(SharePointSiteDeletePDto sitePDto);
        StatusPDto UpdateSharePointUser(SharePointUserPDto user);
        SharePointRoleListPDto GetSharePointUserRoles(SharePointUserPDto user);
        /// <summary>
        /// Both user deletions take the same SharePointUserDeletePDto, so one PDto can be passed to
        /// either call.
        /// </summary>
        StatusPDto DeleteSharePointUser(SharePointUserDeletePDto user);
        StatusPDto DeleteSharePointUserFromActiveDirectory(SharePointUserDeletePDto user);
        StatusPDto DeleteSharePointGroup(SharePointGroupPDto group);
        /// <summary>
        /// Adding users, removing users and updating roles all take the whole SharePointGroupPDto
        /// and return only a StatusPDto.
        /// </summary>
        StatusPDto AddSharePointGroupUsers(SharePointGroupPDto group);
        StatusPDto RemoveSharePointGroupUsers(SharePointGroupPDto group);
        StatusPDto UpdateSharePointGroupRoles(SharePointGroupPDto group);
        SharePointSiteDetailPDto GetSharePointSiteStats(SharePointSitePDto sitePDto);
        SharePointUserListPDto GetSharePointSiteUsers(SharePointSitePDto site);
    }
}
