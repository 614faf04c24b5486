using BRARENEX.Workflow.Apis.Models.Applications;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Sitepro and SpamExperts settings are saved through a DTO and read back by user id. The
    /// SpamExperts domain list is paged by the page number and size in the search DTO.
    /// </summary>
    public interface IApplicationsTransaction
    {
        /// <summary>
        /// This method 
        ///     1- pushes the incoming request for Sitepro config save request to the underlying data layer
        /// </summary>
        /// <param name="sitepro">Sitepro details</param>
        /// <returns>Siteo Details</returns>
        SiteproDto SaveSiteproConf(SiteproDto sitepro);

        /// <summary>
        /// This method is for getting the details for User's Selected Sitepro Config
        /// </summary>
        /// <param name="userId"></param>
        /// <returns>Sitepro Details</returns>
        SiteproDto GetSiteproDetails(int userId);

        /// <summary>
        /// This method 
        ///     1- pushes the incoming request for SpamExperts config save request to the underlying data layer
        /// </summary>
        /// <param name="spamExperts">SpamExperts details</param>
        /// <returns>SpamExperts Details</returns>
        SpamExpertsConfigDto SaveSpamExpertsConf(SpamExpertsConfigDto spamExperts);

        /// <summary>
        /// This method is for getting the details for User's Selected SpamExperts Config
        /// </summary>
        /// <param name="userId"></param>
        /// <returns>SpamExperts Details</returns>
        SpamExpertsConfigDto GetSpamExpertsDetails(int userId);

        /// <summary>
        /// This method would
        ///     1- get all SpamExperts Domains
        /// </summary>
        /// <param name="domainsSearch">SpamExpertsDomainsSearchDto object, containing page no and page size</param>
        /// <returns>SpamExpertsDomainsDto containing list of SpamExpertsDomainDto objects</returns>
        SpamExpertsDomainsDto GetAllSpamExpertsDomains(SpamExpertsDomainsSearchDto domainsSearch);

        /// <summary>
        /// This method would
        ///     1- enable SpamExperts Domain
        /// </summary>
        /// <param name="spamExpertsDomainDto">SpamExpertsDomainDto object, containing domain, isEnabled, customerId, action flag</param>
        /// <returns>SpamExpertsDomainDto containing list of SpamExpertsDomainDto objects</returns>
        SpamExpertsDomainDto EnableSpamExpertsDomain(SpamExpertsDomainDto spamExpertsDomainDto);

        /// <summary>
        /// This method would
        ///     1- disable SpamExperts Domain
        /// </summary>
        /// <param name="spamExpertsDomainDto">SpamExpertsDomainDto object, containing domain, isEnabled, customerId, action flag</param>
        /// <returns>SpamExpertsDomainDto containing list of SpamExpertsDomainDto objects</returns>
        Models.Shared.StatusDto DisableSpamExpertsDomain(SpamExpertsDomainDto spamExpertsDomainDto);

        /// <summary>
        /// This method would
        ///     1- refresh SpamExperts Domain OCA
        /// </summary>
        /// <param name="spamExpertsDomainDto">SpamExpertsDomainDto object, containing domain, isEnabled, customerId, action flag</param>
        /// <returns>SpamExpertsDomainDto containing list of SpamExpertsDomainDto objects</returns>
        SpamExpertsWebAccessDto RefreshOCA(SpamExpertsDomainDto spamExpertsDomainDto);

        /// <summary>
        /// Looks up one SpamExperts mail domain by its id.
        /// </summary>
        SpamExpertsDomainDto GetSpamExpertsDomainsDetails(int spamExpertsMailDomainId);
    }
}
