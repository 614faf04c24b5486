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
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationalUnitListPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationalUnitListPDto> GetChildOUsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto settings, string parentOU) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationalUnitListPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckADConnectivity(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto exchangeSettingsPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckADConnectivityAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto exchangeSettingsPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationUnitDnPDto GetADDomainDN(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto exchangeSettingsPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationUnitDnPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationUnitDnPDto> GetADDomainDNAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto exchangeSettingsPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationUnitDnPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetExchangeOrganizationADUsers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetExchangeOrganizationADUsersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetExchangeOrganizationADGroups(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo, string listType) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetExchangeOrganizationADGroupsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo, string listType) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.DomainControllerListPDto GetDomainControllers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto activeDirectorySettingsPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.DomainControllerListPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.DomainControllerListPDto> GetDomainControllersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySettingsPDto activeDirectorySettingsPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.DomainControllerListPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateActiveDirectoryOrganization(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateActiveDirectoryOrganizationAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserProperties(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto orgInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserPropertiesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto orgInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto GetUserProperties(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto orgInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto> GetUserPropertiesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto orgInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPropertiesPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetUserPassword(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto orgInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetUserPasswordAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto orgInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteActiveDirectoryOrganization(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto organization) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteActiveDirectoryOrganizationAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto organization) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckOrganizationExists(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto organization) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckOrganizationExistsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto organization) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto GetOrganizationUsers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto> GetOrganizationUsersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryOrganizationPDto orgInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto GetExistingOrganizationUsers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ExistingUsersPDto orgInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto> GetExistingOrganizationUsersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ExistingUsersPDto orgInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto CreateActiveDirectoryUser(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto> CreateActiveDirectoryUserAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteActiveDirectoryUser(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto userPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteActiveDirectoryUserAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto userPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdatePasswordSettings(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryPasswordPropertiesPDto passwordPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdatePasswordSettingsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryPasswordPropertiesPDto passwordPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto GetObjectsByProperty(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySearchPDto search) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto> GetObjectsByPropertyAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectorySearchPDto search) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUsersListPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto CreateActiveDirectoryObject(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto adObject) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto> CreateActiveDirectoryObjectAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto adObject) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteActiveDirectoryObject(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto userPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteActiveDirectoryObjectAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryObjectPDto userPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DisableUserAccount(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DisableUserAccountAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableUserAccount(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableUserAccountAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ActiveDirectoryUserPDto adUser) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetAccountExpiryDate(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetAccountExpiryDateAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto GetAdAccountExpiryDate(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto> GetAdAccountExpiryDateAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUpdateAccountExpiryDatePDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserUpnSuffix(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUserUpnSuffixPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserUpnSuffixAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADUserUpnSuffixPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateOrganizationSuffixes(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationUpnSuffixesPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateOrganizationSuffixesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationUpnSuffixesPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteOrganizationSuffixes(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationUpnSuffixesPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteOrganizationSuffixesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationUpnSuffixesPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectsPDto GetOrganizationObjects(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectSearchPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectsPDto> GetOrganizationObjectsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectSearchPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationObjectsPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsPDto GetOrganizationStats(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsInputPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsPDto> GetOrganizationStatsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsInputPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateAdSubOu(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSubOuPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateAdSubOuAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSubOuPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSuffixesPDto GetUpnSuffixes(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsInputPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSuffixesPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSuffixesPDto> GetUpnSuffixesAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationStatsInputPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.OrganizationSuffixesPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMultipleObjects(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMultipleObjectsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ToggleUserState(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ToggleUserStateAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangePassword(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdUserPasswordPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ChangePasswordAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdUserPasswordPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectDetailsPDto GetObjectDetails(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectDetailsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectDetailsPDto> GetObjectDetailsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectDetailsPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetObjectDetails(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetObjectDetailsAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateGroupMembers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateGroupMembersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateGroupAdmin(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateGroupAdminAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto GetGroupMembers(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto> GetGroupMembersAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto GetGroupAdmin(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto> GetGroupAdminAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.GroupMangaedByPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto GetObjectMemberOf(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto> GetObjectMemberOfAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateObjectMemberOf(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateObjectMemberOfAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto MoveObjectToOu(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MoveObjectToOuAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.AdObjectsListPDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto IsListObjectModeEnabled(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto> IsListObjectModeEnabledAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ToggleListObjectMode(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ToggleListObjectModeAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto IsListObjectModeEnabledOnServer(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return default(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto> IsListObjectModeEnabledOnServerAsync(BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto input) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.ActiveDirectory.ADOrganizationListObjectModePDto>);
        }
    }
}
