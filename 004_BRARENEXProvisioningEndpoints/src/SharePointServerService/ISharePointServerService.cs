// The SharePoint agent's service contract, as the other agents' contracts are written: the
// operations that WinSharePointServerEndpoint calls, synchronous, at http://tempuri.org/.
namespace BRARENEX.Provisioning.Endpoints.SharePointServerService {

    /// <summary>
    /// ConfigurationName is the contract name a configuration endpoint element would refer to;
    /// SharePointServerServiceClient builds its channel only from a binding and address passed in
    /// code, so that constructor does not look this name up.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SharePointServerService.ISharePointServerService")]
    public interface ISharePointServerService {

        /// <summary>
        /// CheckConnectivity, GetSharePointWebApplications and GetSharePointLocales all take the
        /// server settings DTO, so connection details travel with each call rather than being held
        /// by the proxy between calls.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/CheckConnectivity", ReplyAction="http://tempuri.org/ISharePointServerService/CheckConnectivityResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckConnectivity(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointServerSettingsPDto sharePointSettingsPDto);

        /// <summary>
        /// Every application comes back in one list DTO, so the reply size grows with the number of
        /// applications and must fit the binding's receive limit.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointWebApplications", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointWebApplicationsResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointWebApplicationListPDto GetSharePointWebApplications(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointServerSettingsPDto sharePointSettingsPDto);

        /// <summary>
        /// Unlike its neighbours this takes only a locale DTO with no settings argument, so
        /// anything the service needs to reach the server has to be carried inside
        /// SharePointLocalePDto or be known to the service already.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointWebTemplates", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointWebTemplatesResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointWebTemplateListPDto GetSharePointWebTemplates(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointLocalePDto locale);

        /// <summary>
        /// The locales returned here are of the list type whose items match the
        /// SharePointLocalePDto that GetSharePointWebTemplates expects, so locales are usually read
        /// before templates.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointLocales", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointLocalesResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointLocaleListPDto GetSharePointLocales(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointServerSettingsPDto sharePointSettingsPDto);

        /// <summary>
        /// Creation answers with the site DTO itself rather than a StatusPDto, so the caller reads
        /// the created site's values from the returned object; the argument is not updated because
        /// the reply is deserialized into a new instance.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/CreateSharePointSite", ReplyAction="http://tempuri.org/ISharePointServerService/CreateSharePointSiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto CreateSharePointSite(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto sitePDto);

        /// <summary>
        /// Site roles, groups, stats and users are all requested with a SharePointSitePDto, so the
        /// object returned by CreateSharePointSite has the right type to pass to these reads.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointSiteRoles", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointSiteRolesResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointRoleListPDto GetSharePointSiteRoles(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto sitePDto);

        /// <summary>
        /// Takes the same DTO type as site creation but answers only with a StatusPDto, so no
        /// sub-site values come back.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/CreateSharePointSubSite", ReplyAction="http://tempuri.org/ISharePointServerService/CreateSharePointSubSiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateSharePointSubSite(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto sitePDto);

        /// <summary>
        /// Adding a user returns a SharePointUserPDto, while UpdateSharePointUser returns only a
        /// StatusPDto, so after an update the user's stored values have to be read again through
        /// another call.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/AddSharePointUser", ReplyAction="http://tempuri.org/ISharePointServerService/AddSharePointUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserPDto AddSharePointUser(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserPDto user);

        /// <summary>
        /// Like site creation, group creation returns the group DTO, which can then be passed to
        /// the group reads and group updates below.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/AddSharePointSiteGroup", ReplyAction="http://tempuri.org/ISharePointServerService/AddSharePointSiteGroupResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto AddSharePointSiteGroup(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointSiteGroups", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointSiteGroupsResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupListPDto GetSharePointSiteGroups(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto site);

        /// <summary>
        /// Users and roles of a group come back from separate operations in separate list DTOs, so
        /// reading both takes two round trips.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointGroupUsers", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointGroupUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserListPDto GetSharePointGroupUsers(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointGroupRoles", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointGroupRolesResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointRoleListPDto GetSharePointGroupRoles(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group);

        /// <summary>
        /// Both deletions take SharePointSiteDeletePDto, a type distinct from the site DTO used for
        /// creation and reads, so a site object cannot be passed here directly.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/DeleteSharePointSite", ReplyAction="http://tempuri.org/ISharePointServerService/DeleteSharePointSiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointSite(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSiteDeletePDto sitePDto);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/DeleteSharePointSubSite", ReplyAction="http://tempuri.org/ISharePointServerService/DeleteSharePointSubSiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointSubSite(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSiteDeletePDto sitePDto);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/UpdateSharePointUser", ReplyAction="http://tempuri.org/ISharePointServerService/UpdateSharePointUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSharePointUser(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserPDto user);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointUserRoles", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointUserRolesResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointRoleListPDto GetSharePointUserRoles(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserPDto user);

        /// <summary>
        /// This and DeleteSharePointUserFromActiveDirectory share request and reply types and
        /// differ only in operation and Action, so the compiler cannot catch a call to the wrong
        /// one.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/DeleteSharePointUser", ReplyAction="http://tempuri.org/ISharePointServerService/DeleteSharePointUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointUser(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserDeletePDto user);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/DeleteSharePointUserFromActiveDirectory", ReplyAction="http://tempuri.org/ISharePointServerService/DeleteSharePointUserFromActiveDirectoryResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointUserFromActiveDirectory(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserDeletePDto user);

        /// <summary>
        /// Group deletion takes the full group DTO rather than a delete-specific type, unlike sites
        /// and users.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/DeleteSharePointGroup", ReplyAction="http://tempuri.org/ISharePointServerService/DeleteSharePointGroupResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSharePointGroup(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group);

        /// <summary>
        /// Adding users, removing users and updating roles all take one group DTO; the contract
        /// does not say which of its fields each operation reads, so the caller fills what that
        /// operation needs.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/AddSharePointGroupUsers", ReplyAction="http://tempuri.org/ISharePointServerService/AddSharePointGroupUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddSharePointGroupUsers(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/RemoveSharePointGroupUsers", ReplyAction="http://tempuri.org/ISharePointServerService/RemoveSharePointGroupUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveSharePointGroupUsers(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/UpdateSharePointGroupRoles", ReplyAction="http://tempuri.org/ISharePointServerService/UpdateSharePointGroupRolesResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSharePointGroupRoles(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointGroupPDto group);

        /// <summary>
        /// The reply is SharePointSiteDetailPDto, the only operation here that returns that type.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointSiteStats", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointSiteStatsResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSiteDetailPDto GetSharePointSiteStats(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto sitePDto);

        /// <summary>
        /// A member added to this interface needs a matching method in
        /// SharePointServerServiceClient, which implements the interface and would otherwise not
        /// compile.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharePointServerService/GetSharePointSiteUsers", ReplyAction="http://tempuri.org/ISharePointServerService/GetSharePointSiteUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointUserListPDto GetSharePointSiteUsers(BRARENEX.Common.Provisioning.Dtos.SharePoint.SharePointSitePDto site);
    }
}
