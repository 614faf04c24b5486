namespace BRARENEX.Provisioning.Endpoints.ActiveDirectoryService {
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ActiveDirectoryServiceClient : System.ServiceModel.ClientBase<BRARENEX.Provisioning.Endpoints.ActiveDirectoryService.IActiveDirectoryService>, BRARENEX.Provisioning.Endpoints.ActiveDirectoryService.IActiveDirectoryService {
        
        public ActiveDirectoryServiceClient() {
        }
        
        public ActiveDirectoryServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ActiveDirectoryServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ActiveDirectoryServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ActiveDirectoryServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationalUnitListPDto GetChildOUs(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto settings, string parentOU) {
            return base.Channel.GetChildOUs(settings, parentOU);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationalUnitListPDto> GetChildOUsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto settings, string parentOU) {
            return base.Channel.GetChildOUsAsync(settings, parentOU);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckADConnectivity(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto exchangeSettingsPDto) {
            return base.Channel.CheckADConnectivity(exchangeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckADConnectivityAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto exchangeSettingsPDto) {
            return base.Channel.CheckADConnectivityAsync(exchangeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationUnitDnPDto GetADDomainDN(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto exchangeSettingsPDto) {
            return base.Channel.GetADDomainDN(exchangeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationUnitDnPDto> GetADDomainDNAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto exchangeSettingsPDto) {
            return base.Channel.GetADDomainDNAsync(exchangeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetExchangeOrganizationADUsers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return base.Channel.GetExchangeOrganizationADUsers(orgInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetExchangeOrganizationADUsersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return base.Channel.GetExchangeOrganizationADUsersAsync(orgInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetExchangeOrganizationADGroups(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo, string listType) {
            return base.Channel.GetExchangeOrganizationADGroups(orgInfo, listType);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetExchangeOrganizationADGroupsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo, string listType) {
            return base.Channel.GetExchangeOrganizationADGroupsAsync(orgInfo, listType);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.DomainControllerListPDto GetDomainControllers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto activeDirectorySettingsPDto) {
            return base.Channel.GetDomainControllers(activeDirectorySettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.DomainControllerListPDto> GetDomainControllersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto activeDirectorySettingsPDto) {
            return base.Channel.GetDomainControllersAsync(activeDirectorySettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateActiveDirectoryOrganization(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return base.Channel.CreateActiveDirectoryOrganization(orgInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateActiveDirectoryOrganizationAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return base.Channel.CreateActiveDirectoryOrganizationAsync(orgInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserProperties(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto orgInfo) {
            return base.Channel.UpdateUserProperties(orgInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserPropertiesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto orgInfo) {
            return base.Channel.UpdateUserPropertiesAsync(orgInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto GetUserProperties(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto orgInfo) {
            return base.Channel.GetUserProperties(orgInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto> GetUserPropertiesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto orgInfo) {
            return base.Channel.GetUserPropertiesAsync(orgInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetUserPassword(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto orgInfo) {
            return base.Channel.SetUserPassword(orgInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetUserPasswordAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto orgInfo) {
            return base.Channel.SetUserPasswordAsync(orgInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteActiveDirectoryOrganization(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto organization) {
            return base.Channel.DeleteActiveDirectoryOrganization(organization);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteActiveDirectoryOrganizationAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto organization) {
            return base.Channel.DeleteActiveDirectoryOrganizationAsync(organization);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckOrganizationExists(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto organization) {
            return base.Channel.CheckOrganizationExists(organization);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckOrganizationExistsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto organization) {
            return base.Channel.CheckOrganizationExistsAsync(organization);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto GetOrganizationUsers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return base.Channel.GetOrganizationUsers(orgInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto> GetOrganizationUsersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return base.Channel.GetOrganizationUsersAsync(orgInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto GetExistingOrganizationUsers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ExistingUsersPDto orgInfo) {
            return base.Channel.GetExistingOrganizationUsers(orgInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto> GetExistingOrganizationUsersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ExistingUsersPDto orgInfo) {
            return base.Channel.GetExistingOrganizationUsersAsync(orgInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto CreateActiveDirectoryUser(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return base.Channel.CreateActiveDirectoryUser(adUser);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto> CreateActiveDirectoryUserAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return base.Channel.CreateActiveDirectoryUserAsync(adUser);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteActiveDirectoryUser(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto userPDto) {
            return base.Channel.DeleteActiveDirectoryUser(userPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteActiveDirectoryUserAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto userPDto) {
            return base.Channel.DeleteActiveDirectoryUserAsync(userPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdatePasswordSettings(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryPasswordPropertiesPDto passwordPDto) {
            return base.Channel.UpdatePasswordSettings(passwordPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdatePasswordSettingsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryPasswordPropertiesPDto passwordPDto) {
            return base.Channel.UpdatePasswordSettingsAsync(passwordPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto GetObjectsByProperty(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySearchPDto search) {
            return base.Channel.GetObjectsByProperty(search);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto> GetObjectsByPropertyAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySearchPDto search) {
            return base.Channel.GetObjectsByPropertyAsync(search);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto CreateActiveDirectoryObject(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto adObject) {
            return base.Channel.CreateActiveDirectoryObject(adObject);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto> CreateActiveDirectoryObjectAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto adObject) {
            return base.Channel.CreateActiveDirectoryObjectAsync(adObject);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteActiveDirectoryObject(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto userPDto) {
            return base.Channel.DeleteActiveDirectoryObject(userPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteActiveDirectoryObjectAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto userPDto) {
            return base.Channel.DeleteActiveDirectoryObjectAsync(userPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DisableUserAccount(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return base.Channel.DisableUserAccount(adUser);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DisableUserAccountAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return base.Channel.DisableUserAccountAsync(adUser);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableUserAccount(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return base.Channel.EnableUserAccount(adUser);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableUserAccountAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return base.Channel.EnableUserAccountAsync(adUser);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetAccountExpiryDate(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto input) {
            return base.Channel.SetAccountExpiryDate(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetAccountExpiryDateAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto input) {
            return base.Channel.SetAccountExpiryDateAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto GetAdAccountExpiryDate(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetAdAccountExpiryDate(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto> GetAdAccountExpiryDateAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetAdAccountExpiryDateAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserUpnSuffix(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUserUpnSuffixPDto input) {
            return base.Channel.UpdateUserUpnSuffix(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserUpnSuffixAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUserUpnSuffixPDto input) {
            return base.Channel.UpdateUserUpnSuffixAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateOrganizationSuffixes(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationUpnSuffixesPDto input) {
            return base.Channel.CreateOrganizationSuffixes(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateOrganizationSuffixesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationUpnSuffixesPDto input) {
            return base.Channel.CreateOrganizationSuffixesAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteOrganizationSuffixes(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationUpnSuffixesPDto input) {
            return base.Channel.DeleteOrganizationSuffixes(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteOrganizationSuffixesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationUpnSuffixesPDto input) {
            return base.Channel.DeleteOrganizationSuffixesAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectsPDto GetOrganizationObjects(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectSearchPDto input) {
            return base.Channel.GetOrganizationObjects(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectsPDto> GetOrganizationObjectsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectSearchPDto input) {
            return base.Channel.GetOrganizationObjectsAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsPDto GetOrganizationStats(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsInputPDto input) {
            return base.Channel.GetOrganizationStats(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsPDto> GetOrganizationStatsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsInputPDto input) {
            return base.Channel.GetOrganizationStatsAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateAdSubOu(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSubOuPDto input) {
            return base.Channel.CreateAdSubOu(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateAdSubOuAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSubOuPDto input) {
            return base.Channel.CreateAdSubOuAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSuffixesPDto GetUpnSuffixes(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsInputPDto input) {
            return base.Channel.GetUpnSuffixes(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSuffixesPDto> GetUpnSuffixesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsInputPDto input) {
            return base.Channel.GetUpnSuffixesAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMultipleObjects(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsPDto input) {
            return base.Channel.DeleteMultipleObjects(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMultipleObjectsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsPDto input) {
            return base.Channel.DeleteMultipleObjectsAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ToggleUserState(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsPDto input) {
            return base.Channel.ToggleUserState(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ToggleUserStateAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsPDto input) {
            return base.Channel.ToggleUserStateAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangePassword(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdUserPasswordPDto input) {
            return base.Channel.ChangePassword(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ChangePasswordAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdUserPasswordPDto input) {
            return base.Channel.ChangePasswordAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectDetailsPDto GetObjectDetails(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetObjectDetails(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectDetailsPDto> GetObjectDetailsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetObjectDetailsAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetObjectDetails(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.SetObjectDetails(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetObjectDetailsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.SetObjectDetailsAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateGroupMembers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return base.Channel.UpdateGroupMembers(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateGroupMembersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return base.Channel.UpdateGroupMembersAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateGroupAdmin(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto input) {
            return base.Channel.UpdateGroupAdmin(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateGroupAdminAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto input) {
            return base.Channel.UpdateGroupAdminAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto GetGroupMembers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetGroupMembers(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto> GetGroupMembersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetGroupMembersAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto GetGroupAdmin(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetGroupAdmin(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto> GetGroupAdminAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetGroupAdminAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto GetObjectMemberOf(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetObjectMemberOf(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto> GetObjectMemberOfAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return base.Channel.GetObjectMemberOfAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateObjectMemberOf(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return base.Channel.UpdateObjectMemberOf(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateObjectMemberOfAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return base.Channel.UpdateObjectMemberOfAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto MoveObjectToOu(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return base.Channel.MoveObjectToOu(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MoveObjectToOuAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return base.Channel.MoveObjectToOuAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto IsListObjectModeEnabled(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return base.Channel.IsListObjectModeEnabled(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto> IsListObjectModeEnabledAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return base.Channel.IsListObjectModeEnabledAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ToggleListObjectMode(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return base.Channel.ToggleListObjectMode(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ToggleListObjectModeAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return base.Channel.ToggleListObjectModeAsync(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto IsListObjectModeEnabledOnServer(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return base.Channel.IsListObjectModeEnabledOnServer(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto> IsListObjectModeEnabledOnServerAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return base.Channel.IsListObjectModeEnabledOnServerAsync(input);
        }
    }
}
