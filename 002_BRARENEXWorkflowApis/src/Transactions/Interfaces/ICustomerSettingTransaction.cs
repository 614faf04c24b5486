/*
 * Declares customer setting operations: dedicated server settings saved per server or per user,
 * load balancer settings, certificates by server role, the Office 365 offer catalogue and
 * customers, a configuration item by code, and website parked domains, host headers and virtual
 * directories. Dedicated server saves come in two overloads. One takes the DTO alone and the other
 * also takes a server or user id.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.CustomerSettings;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ICustomerSettingTransaction
    {
        /// <summary>
        /// Takes the plural settings DTO and returns a single setting.
        /// </summary>
        DedicatedServerSettingDto SaveDedicatedServerSettingByServer(DedicatedServerSettingsDto dedicatedServerSetting );

        DedicatedServerSettingDto SaveDedicatedServerSettingByUser(DedicatedServerSettingsDto dedicatedServerSetting);

        DedicatedServerSettingsDto GetAllDedicatedServerSettings(DedicatedServerSettingsDto dedicatedServerSettings);

        // As CustomerSettingsController calls them: the id of the route fills the settings' own.
        DedicatedServerSettingDto SaveDedicatedServerSettingByServer(int serverId, DedicatedServerSettingsDto dedicatedServerSetting);
        DedicatedServerSettingDto SaveDedicatedServerSettingByUser(int userId, DedicatedServerSettingsDto dedicatedServerSetting);
        DedicatedServerSettingsDto GetDedicatedServerSettingsByServer(int serverId);
        DedicatedServerSettingsDto GetDedicatedServerSettingsByUser(int userId);

        LoadBalancerSettingDto SaveLoadBalancerSetting(LoadBalancerSettingDto loadBalancerSetting);

        /// <summary>
        /// Reading is keyed by userId, while saving takes the whole setting DTO.
        /// </summary>
        LoadBalancerSettingDto GetLoadBalancerSettings(int userId);
    
        /// <summary>The certificates of the server roles given.</summary>
        System.Collections.Generic.IEnumerable<BRARENEX.Workflow.Apis.Models.Exchange.CertificateDto> GetCertificates(System.Collections.Generic.List<int> serverRoleIds);

        // The Office 365 offer catalogue and customers, as O365OrganizationsController calls them
        List<Office365CustomerOfferModificationDto> GetO365Offers();
        StatusDto AddUpdateO365Offers(Office365OffersDto input);
        /// <summary>
        /// organizationId may be null, and region and offerId are passed alongside it.
        /// </summary>
        List<O365CustomerOfferDetailsDto> GetO365CustomerOfferDetails(int? organizationId, string region, int offerId);
        /// <summary>
        /// Delete takes the offer id as a string, while GetO365CustomerOfferDetails takes it as an
        /// int.
        /// </summary>
        StatusDto DeleteO365Offers(string offerId);
        /// <summary>
        /// Takes the paging values currentPage and pageSize next to the search and name strings.
        /// </summary>
        O365CustomerListDto GetO365Customer(bool hasApiUser, string companyName, int currentPage, int pageSize, string search, string authorizedUser, string adminName, string adminLicence);
        StatusDto ImportO365Customer(O365CustomerDto customerDto, int ownerId);
        ConfigurationItemInputDto GetConfigurationItemByCode(string code);

        // The other names and folders of the websites, as the customer's settings keep them.
        Models.WebsiteDns.ParkedDomainDto GetCustomerParkedDomainSetting(int parkedDomainId, int userId);
        /// <summary>
        /// Host headers and virtual directories are found by name and parked domains by id, each
        /// within userId.
        /// </summary>
        Models.WebsiteDns.HostHeaderDto GetCustomerHostHeaderSettingByName(string hostHeaderName, int userId);
        Models.WebsiteDns.VirtualDirectorySettingDto GetCustomerVirtualDirectoryByName(string virtualDirectoryName, int userId);
    }
}
