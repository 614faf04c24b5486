/*
 * Declares the domain-registration operations a transaction layer offers: availability,
 * registration, locks, renewal, name servers, passwords, contacts, auth info and migration. Most
 * early members take a DTO and return a DTO, a StatusDto or a ProcessResultDto. A later group,
 * from GetAllRegisteredDomains with baseUrl onward, addresses a registered domain by
 * registrationId, or by registrant and domain name. Contact members identify the owner by ownerId,
 * registrantId and registrantName together, and take the user who adds, changes or deletes the
 * contact.
 */
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IDomainRegistrationTransaction
    {
        StatusDto CheckConnectivity(ConnectivityDto input);
        DomainAvailabilityReturnDto CheckDomain(DomainAvailabilityDto inputDto);
        ProcessResultDto RegisterDomain(RegisteredDomainDto inputDto);
        DomainDto GetDomainLockStatus(DomainDto inputDto);
        StatusDto SetDomainLockStatus(DomainLockStatusDto inputDto);
        DomainDto RenewServices(DomainDto inputDto);
        DomainDto GetOrderStatus(DomainDto inputDto);
        DomainDto PurchaseService(DomainDto inputDto);
        DomainDto EnableEnomPrivacy(DomainDto inputDto);
        DomainChangePasswordDto SetDomainPassword(DomainChangePasswordDto inputDto);
        StatusDto ChangeNameServer(DomainNameServersDto inputDto);
        DomainDto GetWPPSInfo(DomainDto inputDto);
        DomainDto TransferDomain(DomainDto inputDto);
        DomainContactsDto GetWhoisInfo(DomainDto inputDto);
        DomainDto GetAllDomainsUnderAnAccount(DomainDto inputDto);
        /// <summary>
        /// Takes only the registration id, with no DTO; EmailEPPCode has the same int-only
        /// signature under another name.
        /// </summary>
        StatusDto EmailEppKeyToRegistrant(int registrationId);
        StatusDto ChangeContacts(DomainContactDto inputDto);
        StatusDto ExtendDuration(DomainRenewDto inputDto);
        /// <summary>
        /// Overloaded by the form that also takes a baseUrl string, with the same search DTO and
        /// result type.
        /// </summary>
        RegisteredDomainsDto GetAllRegisteredDomains(RegisteredDomainSearchDto usersSearch);
        RegisteredDomainDto GetRegisteredDomainDetails(int registrationId);
        /// <summary>
        /// Overloaded by the form that takes only registrationId; this one also carries the
        /// apiUserId.
        /// </summary>
        StatusDto DeleteRegisteredDomain(int registrationId, int apiUserId);
        /// <summary>
        /// AddRegisteredDomain takes the same AddRegisteredDomainDto and returns the same
        /// ProcessResultDto.
        /// </summary>
        ProcessResultDto AddDomain(AddRegisteredDomainDto inputDto);
        DomainAuthInfoDto GetAuthInfo(int registeredDomainId);
        DomainAuthInfoDto ResetAuthInfo(int registeredDomainId);
        /// <summary>
        /// Overloaded by the form that takes the registered-domain id apart from the auth-info DTO.
        /// </summary>
        StatusDto VerifyAuthInfo(DomainAuthInfoDto input);

        ContactCreationResultDto CreateContact(int ownerId, int registrantId, string registrantName, 
            DomainContactDto inputDto, int addedBy);

        ContactCreationResultDto UpdateContact(int ownerId, int registrantId, string registrantName, 
            DomainContactDto inputDto, int modifiedBy);

        DomainContactDto GetContactDetails(int ownerId, int registrantId, string registrantName, int tldId, string handle);

        /// <summary>
        /// withDetails defaults to false. input defaults to default(PaginationDto), which is null
        /// if PaginationDto is a reference type, so an implementation must accept a call that omits
        /// it.
        /// </summary>
        ContactsDto GetContactsList(int ownerId, int registrantId, string registrantName, int tldId, 
            bool withDetails = false, PaginationDto input = default(PaginationDto));

        StatusDto DeleteContact(int ownerId, int registrantId, string registrantName, int tldId, string handle, int deletedBy);
        StatusDto CopyContact(int ownerId, int registrantId, string registrantName, CopyContactDto input, int addedBy);
        /// <summary>
        /// Returns nothing, so the caller gets no count or per-row outcome from a migration file.
        /// </summary>
        void MigrateDomains(string fileName, int domainRegId, string domainRegistrar, int userId, int apiUserId);
        /// <summary>
        /// Takes a tldId where MigrateDomains takes a registrar id and name; it returns nothing
        /// either.
        /// </summary>
        void MigrateContacts(string fileName, int tldId, int userId, int apiUserId);

        RegisteredDomainsDto GetAllRegisteredDomains(RegisteredDomainSearchDto searchDto, string baseUrl);
        DomainAvailabilityReturnDto CheckDomainAvailability(string domainName);
        StatusDto ChangePassword(int registrationId, DomainChangePasswordDto inputDto);
        StatusDto ChangeNameServers(int registrationId, DomainNameServersDto inputDto);
        StatusDto ChangeDomainLockStatus(int registrationId, DomainLockStatusDto inputDto);
        StatusDto EmailEPPCode(int registrationId);
        StatusDto DeleteRegisteredDomain(int registrationId);
        StatusDto RenewDomain(int registrationId, DomainRenewDto inputDto);
        DomainContactsDto GetWhoIsDetails(int registrationId);
        /// <summary>
        /// The four Manage*Contact members share one signature and differ only in the contact role
        /// in their names.
        /// </summary>
        DomainContactDto ManageAdministrativeContact(int registrationId, DomainContactDto inputDto);
        DomainContactDto ManageTechnicalContact(int registrationId, DomainContactDto inputDto);
        DomainContactDto ManageRegistrantContact(int registrationId, DomainContactDto inputDto);
        DomainContactDto ManageBillContact(int registrationId, DomainContactDto inputDto);
        /// <summary>
        /// Names its DTO type in full because Models.DomainRegistrants is not imported; the same
        /// type goes in and comes back.
        /// </summary>
        Models.DomainRegistrants.DomainRegistrantExistenceDto CheckRegistrantExistence(Models.DomainRegistrants.DomainRegistrantExistenceDto input);
        StatusDto VerifyAuthInfo(int registeredDomainId, DomainAuthInfoDto input);
        DomainRegistrationDto GetRegisteredDomainByName(string registrantName, string domainName);
        /// <summary>
        /// tlds is a plain list of TLD strings passed with the registrant and domain name.
        /// </summary>
        ProcessResultDto MigrateRegisteredDomain(string registrantName, string domainName, System.Collections.Generic.List<string> tlds);
        ProcessResultDto AddRegisteredDomain(AddRegisteredDomainDto inputDto);
        ProcessResultDto MigrateRegisteredDomainContacts(MigrateDomainRegistrationContactsInputDto input);
    }
}
