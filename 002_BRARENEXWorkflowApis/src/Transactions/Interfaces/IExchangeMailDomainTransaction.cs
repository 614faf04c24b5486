/*
 * Declares mail-domain operations for two kinds of domain: Exchange accepted domains, carried in
 * ExchangeMailDomainDto, and Office 365 domains, carried in Office365MailDomainDto. The Office 365
 * kind adds verification and a DNS-record lookup. Adding an Exchange domain needs the server
 * role's details alongside the domain. The last group returns data-layer ExchangeMailDomain
 * entities instead of DTOs. It also pulls Office 365 domains into a sync DTO that a second call
 * writes back under an apiUserId.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeMailDomainTransaction
    {
        /// <summary>
        /// Lists All Domain
        /// </summary>
        /// <param name="exgaMailDomainSearch"> To Search</param>
        /// <returns></returns>
        ExchangeMailDomainsDto GetAllExchangemailDomains(ExchangeMailDomainSearchDto exgaMailDomainSearch);
        /// <summary>
        /// The ServerRoleDto has to be supplied by the caller; this method is not given an id to
        /// look it up from.
        /// </summary>
        ExchangeMailDomainDto AddOrganizationMailDomain(ExchangeMailDomainDto maildomainDto, ServerRoleDto serverRoleDetails);
        /// <summary>
        /// Deletes by id take the id of the user doing the delete and return a StatusDto. The
        /// DTO-based DeleteMailDomain returns the DTO instead.
        /// </summary>
        StatusDto DeleteOrganizationMailDomain(int mailDomainId, int deletedBy);
        StatusDto UpdateMailDomainType(UpdateMailDomainDto maildomainDto);
        ExchangeMailDomainDto GetExchangemailDomainDetails(int exgMaildomainId);
        StatusDto EnableDisableMailDomain(UpdateMailDomainDto maildomainDto);
        Office365MailDomainDto AddOffice365MailDomain(Office365MailDomainDto maildomainDto);
        StatusDto DeleteOffice365MailDomain(int mailDomainId, int deletedBy);
        /// <summary>
        /// There are two VerifyOffice365MailDomain forms: this one works by id and answers a
        /// StatusDto, and the one below takes and returns the domain DTO.
        /// </summary>
        StatusDto VerifyOffice365MailDomain(int mailDomainId);
        Office365MailDomainDto GetMailDomainDnsRecord(int mailDomainId);
        /// <summary>
        /// One entry point for both kinds, chosen by isExchangeDomain, with the domain always
        /// carried in the Office 365 DTO type.
        /// </summary>
        Office365MailDomainDto AddMailDomain(Office365MailDomainDto maildomainDto, bool isExchangeDomain);
        ExchangeMailDomainDto GetByExchangeMaildomainId(int exgMaildomainId);
        Office365MailDomainDto GetOffice365MailDomainByName(string domainName);
        Office365MailDomainDto RemoveOffice365MailDomain(int exgMaildomainId);
        Office365MailDomainDto GetOffice365MailDomainState(int exgMaildomainId);
        ExchangeMailDomainDto DeleteMailDomain(ExchangeMailDomainDto mailDomain);
        Office365MailDomainDto VerifyOffice365MailDomain(Office365MailDomainDto mailDomain);
        ExchangeMailDomainDto UpdateMailDomain(ExchangeMailDomainDto mailDomain);
        /// <summary>The organization's accepted domain of that id; null when there is none.</summary>
        ExchangeMailDomainDto GetExchangeDomain(int exchangeDomainId);
        // The Office 365 sync's domains (Office365ServicesTransaction).
        System.Collections.Generic.List<BRARENEX.DAL.Entities.ExchangeMailDomain> GetAllExchangeMailDomains();
        /// <summary>
        /// Returns entities filtered by a host id, where GetAllExchangeMailDomains has no filter.
        /// </summary>
        System.Collections.Generic.List<BRARENEX.DAL.Entities.ExchangeMailDomain> GetHostedDomains(int hostId);
        /// <summary>
        /// The O365DomainsSyncDto returned here is the type UpdateExchangeDomainsFromOffice365
        /// takes, so a fetch is followed by that update.
        /// </summary>
        O365DomainsSyncDto FetchAndSyncDomainsFromOffice365(int orgId, bool logging);
        StatusDto UpdateExchangeDomainsFromOffice365(O365DomainsSyncDto domains, int apiUserId);
    }
}
