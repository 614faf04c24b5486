/*
 * Declares the contract for a disposable Active Directory endpoint: ConnectTo takes a
 * ServiceDetailDto, and every other member takes a request DTO and returns a DTO, many of them a
 * StatusPDto. GetChildOUs also takes a parent OU string, and GetOrganizationADGroups also takes a
 * list type string. Because the interface extends IDisposable, callers that get an instance are
 * expected to dispose it. Several members share DTO types, so a result can be passed back in.
 * GetAdAccountExpiryDate returns the ADUpdateAccountExpiryDatePDto that SetAccountExpiryDate
 * accepts, and GetGroupAdmin returns the GroupMangaedByPDto that UpdateGroupAdmin accepts.
 */
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using System;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    public interface IActiveDirectoryEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
        /// <summary>
        /// The parent OU comes in as a separate string next to the settings DTO instead of inside a
        /// request object, unlike most members here.
        /// </summary>
        OrganizationalUnitListPDto GetChildOUs(ActiveDirectorySettingsPDto activeDirectorySettingsPDto, string parentOU);
        ExchangeRecipientListPDto GetOrganizationADUsers(ActiveDirectoryOrganizationPDto orgInfo);
        /// <summary>
        /// listType is a plain string, and this contract does not fix which values it accepts.
        /// </summary>
        ExchangeRecipientListPDto GetOrganizationADGroups(ActiveDirectoryOrganizationPDto orgInfo, string listType);
        StatusPDto CheckADConnectivity(ActiveDirectorySettingsPDto activeDirectorySettingsPDto);
        OrganizationUnitDnPDto GetADDomainDN(ActiveDirectorySettingsPDto activeDirectorySettingsPDto);
        DomainControllerListPDto GetDomainControllers(ActiveDirectorySettingsPDto activeDirectorySettingsPDto);
        StatusPDto CreateActiveDirectoryOrganization(ActiveDirectoryOrganizationPDto orgInfo);
        StatusPDto SetUserPassword(ActiveDirectoryUserPDto orgInfo);
        ActiveDirectoryUserPropertiesPDto GetUserProperties(ActiveDirectoryUserPDto orgInfo);
        StatusPDto UpdateUserProperties(ActiveDirectoryUserPropertiesPDto orgInfo);
        StatusPDto DeleteActiveDirectoryOrganization(ActiveDirectoryOrganizationPDto organization);
        StatusPDto CheckOrganizationExists(ActiveDirectoryOrganizationPDto organization);
        ActiveDirectoryUsersListPDto GetOrganizationUsers(ActiveDirectoryOrganizationPDto orgInfo);
        ActiveDirectoryUsersListPDto GetExistingOrganizationUsers(ExistingUsersPDto orgInfo);
        /// <summary>
        /// Returns ActiveDirectoryUserPDto, the same type it accepts, instead of StatusPDto.
        /// CreateActiveDirectoryObject follows the same pattern with ActiveDirectoryObjectPDto.
        /// </summary>
        ActiveDirectoryUserPDto CreateActiveDirectoryUser(ActiveDirectoryUserPDto adUser);
        StatusPDto DeleteActiveDirectoryUser(ActiveDirectoryUserPDto userPDto);
        StatusPDto UpdatePasswordSettings(ActiveDirectoryPasswordPropertiesPDto passwordPDto);
        /// <summary>
        /// Returns ActiveDirectoryUsersListPDto, the same list type as GetOrganizationUsers and
        /// GetExistingOrganizationUsers, so callers can handle all three results alike.
        /// </summary>
        ActiveDirectoryUsersListPDto GetObjectsByProperty(ActiveDirectorySearchPDto search);
        ActiveDirectoryObjectPDto CreateActiveDirectoryObject(ActiveDirectoryObjectPDto adObject);
        StatusPDto DeleteActiveDirectoryObject(ActiveDirectoryObjectPDto userPDto);
        StatusPDto DisableUserAccount(ActiveDirectoryUserPDto adUser);
        StatusPDto EnableUserAccount(ActiveDirectoryUserPDto adUser);
        StatusPDto SetAccountExpiryDate(ADUpdateAccountExpiryDatePDto input);
        ADUpdateAccountExpiryDatePDto GetAdAccountExpiryDate(AdObjectPDto input);
        StatusPDto UpdateUserUpnSuffix(ADUserUpnSuffixPDto input);
        StatusPDto CreateOrganizationSuffixes(ADOrganizationUpnSuffixesPDto input);
        StatusPDto DeleteOrganizationSuffixes(ADOrganizationUpnSuffixesPDto input);
        OrganizationObjectsPDto GetOrganizationObjects(OrganizationObjectSearchPDto input);
        OrganizationStatsPDto GetOrganizationStats(OrganizationStatsInputPDto input);
        StatusPDto CreateAdSubOu(OrganizationSubOuPDto input);
        OrganizationSuffixesPDto GetUpnSuffixes(OrganizationStatsInputPDto input);
        StatusPDto DeleteMultipleObjects(AdObjectsPDto input);
        StatusPDto ToggleUserState(AdObjectsPDto input);
        StatusPDto ChangePassword(AdUserPasswordPDto input);
        AdObjectDetailsPDto GetObjectDetails(AdObjectPDto input);
        StatusPDto SetObjectDetails(AdObjectPDto input);
        /// <summary>
        /// UpdateGroupMembers, UpdateObjectMemberOf and MoveObjectToOu all take AdObjectsListPDto,
        /// the type that GetGroupMembers and GetObjectMemberOf return.
        /// </summary>
        StatusPDto UpdateGroupMembers(AdObjectsListPDto input);
        StatusPDto UpdateGroupAdmin(GroupMangaedByPDto input);
        AdObjectsListPDto GetGroupMembers(AdObjectPDto input);
        GroupMangaedByPDto GetGroupAdmin(AdObjectPDto input);
        AdObjectsListPDto GetObjectMemberOf(AdObjectPDto input);
        StatusPDto UpdateObjectMemberOf(AdObjectsListPDto input);
        StatusPDto MoveObjectToOu(AdObjectsListPDto input);


        /// <summary>
        /// All three list object mode members take ADOrganizationListObjectModePDto, and the two
        /// query members return that same type.
        /// </summary>
        ADOrganizationListObjectModePDto IsListObjectModeEnabled(ADOrganizationListObjectModePDto input);
        StatusPDto ToggleListObjectMode(ADOrganizationListObjectModePDto input);
        ADOrganizationListObjectModePDto IsListObjectModeEnabledOnServer(ADOrganizationListObjectModePDto input);
    }
}
