/*
 * Declares the contract for a registry client covering domain, contact, lock, renewal and transfer
 * operations; eleven members return a bool, five return DTOs, and a settable ErrorMsg sits
 * alongside them.
 */
using ZARegistry.Dtos;

namespace ZARegistry.Interfaces
{
    public interface IZARegistryClient
    {
        string ErrorMsg { get; set; }

        /// <summary>Sets the registry address and login that the operations use.</summary>
        void Init(Settings settings);

        /// <summary>
        /// The bool and the out EppLib.Service are separate results, and the signature does not say
        /// what the service holds when the bool is false.
        /// </summary>
        bool Login(out EppLib.Service service);
        bool CheckConnectivity();
        bool CheckDomainAvailability(string domainName);
        bool RegisterDomain(RegisterDomainDto input);
        /// <summary>
        /// The defaults (no contact info, empty password) are compiled into each caller, so
        /// changing them needs callers rebuilt.
        /// </summary>
        DomainInfoDto GetDomainInfo(string domainName, bool getContactInfo = false, string password = "");
        bool UpdateDomainContacts(DomainContactsDto input);
        DomainLockDto GetDomainLockStatus(string domainName);
        bool SetDomainLockStatus(DomainLockDto input);
        bool RenewDomain(DomainRenewDto input);
        bool UpdateDomainNameServers(DomainNameServersDto input);
        /// <summary>
        /// Reuses RegisterDomainDto plus a separate authInfo string, returning a result DTO instead
        /// of a bool.
        /// </summary>
        DomainTransferResultDto TransferDomain(RegisterDomainDto input, string authInfo);
        AuthInfoDto GetAuthInfo(string domainName);
        bool CreateContact(DomainContactDto input);
        bool UpdateContact(DomainContactDto input);
        DomainContactDto GetContactInfo(string contactId);
        bool DeleteContact(string contactId);
    }
}
