/*
 * Supplies a typed WCF proxy for ISharePointServerService: each method hands its argument to the
 * channel that ClientBase builds from the binding and address given to the constructor and returns
 * whatever the service sends back. The proxy keeps no state beyond that channel; server settings
 * and site, group or user identities travel in the DTOs on every call. The channel opens on first
 * use and is shared by later calls on the instance, and a faulted instance is aborted and replaced
 * rather than reused.
 */
namespace BRARENEX.Provisioning.Endpoints.SharePointServerService {

    /// <summary>
    /// Implementing the interface lets callers hold the proxy as ISharePointServerService, while
    /// Close, Abort and Dispose come from ClientBase.
    /// </summary>
    public class SharePointServerServiceClient : System.ServiceModel.ClientBase<ISharePointServerService>, ISharePointServerService {

        /// <summary>
        /// The sole constructor; with no configuration-based overload, the endpoint's binding and
        /// address are always chosen by the code creating the client.
        /// </summary>
        public SharePointServerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckConnectivity(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointServerSettingsPDto sharePointSettingsPDto) {
            // Every method follows this pattern with no extra logic, so TimeoutException,
            // CommunicationException and FaultException from the channel propagate unchanged to
            // the caller.
            return base.Channel.CheckConnectivity(sharePointSettingsPDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointWebApplicationListPDto GetSharePointWebApplications(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointServerSettingsPDto sharePointSettingsPDto) {
            return base.Channel.GetSharePointWebApplications(sharePointSettingsPDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointWebTemplateListPDto GetSharePointWebTemplates(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointLocalePDto locale) {
            return base.Channel.GetSharePointWebTemplates(locale);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointLocaleListPDto GetSharePointLocales(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointServerSettingsPDto sharePointSettingsPDto) {
            return base.Channel.GetSharePointLocales(sharePointSettingsPDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto CreateSharePointSite(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto sitePDto) {
            // The returned SharePointSitePDto is a fresh object built from the reply, so sitePDto
            // keeps its original values after the call.
            return base.Channel.CreateSharePointSite(sitePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointRoleListPDto GetSharePointSiteRoles(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto sitePDto) {
            return base.Channel.GetSharePointSiteRoles(sitePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateSharePointSubSite(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto sitePDto) {
            return base.Channel.CreateSharePointSubSite(sitePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserPDto AddSharePointUser(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserPDto user) {
            return base.Channel.AddSharePointUser(user);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto AddSharePointSiteGroup(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group) {
            return base.Channel.AddSharePointSiteGroup(group);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupListPDto GetSharePointSiteGroups(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto site) {
            return base.Channel.GetSharePointSiteGroups(site);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserListPDto GetSharePointGroupUsers(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group) {
            return base.Channel.GetSharePointGroupUsers(group);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointRoleListPDto GetSharePointGroupRoles(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group) {
            return base.Channel.GetSharePointGroupRoles(group);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointSite(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSiteDeletePDto sitePDto) {
            // Whatever outcome the service reports inside the StatusPDto is returned as-is and
            // must be checked by the caller; only transport errors and faults raise exceptions
            // here.
            return base.Channel.DeleteSharePointSite(sitePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointSubSite(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSiteDeletePDto sitePDto) {
            return base.Channel.DeleteSharePointSubSite(sitePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSharePointUser(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserPDto user) {
            return base.Channel.UpdateSharePointUser(user);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointRoleListPDto GetSharePointUserRoles(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserPDto user) {
            return base.Channel.GetSharePointUserRoles(user);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointUser(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserDeletePDto user) {
            return base.Channel.DeleteSharePointUser(user);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointUserFromActiveDirectory(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserDeletePDto user) {
            // Sends the same SharePointUserDeletePDto type as DeleteSharePointUser but under a
            // different Action, so the two are told apart only by which method is called.
            return base.Channel.DeleteSharePointUserFromActiveDirectory(user);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointGroup(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group) {
            return base.Channel.DeleteSharePointGroup(group);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddSharePointGroupUsers(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group) {
            // The group-membership calls forward a single group DTO each; the proxy neither splits
            // nor batches the work, so the whole group goes out in one message.
            return base.Channel.AddSharePointGroupUsers(group);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveSharePointGroupUsers(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group) {
            return base.Channel.RemoveSharePointGroupUsers(group);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSharePointGroupRoles(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group) {
            return base.Channel.UpdateSharePointGroupRoles(group);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSiteDetailPDto GetSharePointSiteStats(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto sitePDto) {
            return base.Channel.GetSharePointSiteStats(sitePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserListPDto GetSharePointSiteUsers(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto site) {
            // Reads the site's users in one reply; a large list has to fit within the binding's
            // receive size limit or the call fails with an exception.
            return base.Channel.GetSharePointSiteUsers(site);
        }
    }
}
