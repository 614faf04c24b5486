using BRARENEX.Web.Common.WebUtilities;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.RegisteredDomains;
using BRARENEX.Web.Models.DomainRegistrant;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Each method forwards to one backend route through CallApi. The route string has to match the
    /// service action name exactly, so renaming a method here must not change its route text.
    /// </summary>
    public class DomainRegistrationServiceClient : ServiceClientBase
    {
        /// <summary>
        /// This and the other search or list calls pass an extra false to CallApi. Keep it when
        /// adding similar list calls so they behave like their siblings.
        /// </summary>
        public RegisteredDomainsModel GetAllRegisteredDomains(RegisteredDomainSearchModel searchModel)
        {
            return CallApi<RegisteredDomainsModel>("api/DomainRegistration/GetAllRegisteredDomains", searchModel, false);
        }

        /// <summary>
        /// The route spells "GetRegisteredDomainetail" just as the method name does. Correcting the
        /// spelling in only one of the two would stop the call from reaching the backend.
        /// </summary>
        public RegisteredDomainModel GetRegisteredDomainetail(int domainId)
        {
            return CallApi<RegisteredDomainModel>("api/DomainRegistration/GetRegisteredDomainetail", domainId);
        }

        public DomainAvailabilityReturnModel CheckDomainAvailability(string domainName)
        {
            return CallApi<DomainAvailabilityReturnModel>("api/DomainRegistration/CheckDomainAvailability", domainName);
        }

        public RegisteredDomainModel RegisterDomain(RegisteredDomainModel domainModel)
        {
            return CallApi<RegisteredDomainModel>("api/DomainRegistration/RegisterDomain", domainModel);
        }

        public StatusModel ChangePassword(DomainChangePasswordModel inputModel)
        {
            return CallApi<StatusModel>("api/DomainRegistration/ChangePassword", inputModel);
        }

        public StatusModel ChangeNameServers(DomainNameServerModel inputModel)
        {
            return CallApi<StatusModel>("api/DomainRegistration/ChangeNameServers", inputModel);
        }

        public StatusModel ChangeDomainLockStatus(DomainLockStatusModel inputModel)
        {
            return CallApi<StatusModel>("api/DomainRegistration/ChangeDomainLockStatus", inputModel);
        }

        /// <summary>
        /// Only the registration id is sent, so the backend picks the code and the recipient.
        /// </summary>
        public StatusModel EmailEPPCode(int registrationId)
        {
            return CallApi<StatusModel>("api/DomainRegistration/EmailEPPCode", registrationId);
        }

        public StatusModel DeleteRegisteredDomain(int registrationId)
        {
            return CallApi<StatusModel>("api/DomainRegistration/DeleteRegisteredDomain", registrationId);
        }

        public StatusModel RenewDomain(DomainRenewModel inputModel)
        {
            return CallApi<StatusModel>("api/DomainRegistration/RenewDomain", inputModel);
        }

        public DomainContactsModel GetWhoisDetail(int domainId)
        {
            return CallApi<DomainContactsModel>("api/DomainRegistration/GetWhoisDetail", domainId);
        }

        public AddDomainModel AddDomain(AddDomainModel domainModel)
        {
            return CallApi<AddDomainModel>("api/DomainRegistration/AddDomain", domainModel);
        }

        /// <summary>
        /// The four contact-role methods take the same model and differ only in their route, so the
        /// role is chosen by which method is called.
        /// </summary>
        public StatusModel AdministrativeContact(DomainContactModel inputModel)
        {
            return CallApi<StatusModel>("api/DomainRegistration/AdministrativeContact", inputModel);
        }

        public StatusModel TechnicalContact(DomainContactModel inputModel)
        {
            return CallApi<StatusModel>("api/DomainRegistration/TechnicalContact", inputModel);
        }

        public StatusModel RegistrantContact(DomainContactModel inputModel)
        {
            return CallApi<StatusModel>("api/DomainRegistration/RegistrantContact", inputModel);
        }

        public StatusModel BillContact(DomainContactModel inputModel)
        {
            return CallApi<StatusModel>("api/DomainRegistration/BillContact", inputModel);
        }

        public DomainRegistrantExistenceModel CheckRegistrantExistence(DomainRegistrantExistenceModel input)
        {
            return CallApi<DomainRegistrantExistenceModel>("api/DomainRegistration/CheckRegistrantExistence", input);
        }

        public DomainAuthInfoModel GetAuthInfo(int registeredDomainId)
        {
            return CallApi<DomainAuthInfoModel>("api/DomainRegistration/GetAuthInfo", registeredDomainId);
        }
        public DomainAuthInfoModel ResetAuthInfo(int registeredDomainId)
        {
            return CallApi<DomainAuthInfoModel>("api/DomainRegistration/ResetAuthInfo", registeredDomainId);
        }

        /// <summary>
        /// The body goes to CallApi before the id, which is the reverse of this method's own
        /// parameter order. Keep the body-first order when editing.
        /// </summary>
        public StatusModel VerifyAuthInfo(int registeredDomainId, DomainAuthInfoModel input)
        {
            return CallApi<StatusModel>("api/DomainRegistration/VerifyAuthInfo", input, registeredDomainId);
        }

        /// <summary>
        /// The registrant name follows the search model as a separate argument rather than
        /// travelling inside it.
        /// </summary>
        public ContactsModel GetAllContacts(string registrantName, DomainContactSearchModel input)
        {
            return CallApi<ContactsModel>("api/DomainRegistration/GetAllContacts", input, registrantName);
        }

        public ContactsModel GetAllContactsWithDetails( DomainContactSearchModel input)
        {
            return CallApi<ContactsModel>("api/DomainRegistration/GetAllContactsWithDetails", input);
        }

        /// <summary>
        /// CallApi gets registrantName before handle, the reverse of the parameter list. Swapping
        /// them would send each value in the other's position.
        /// </summary>
        public DomainContactModel GetContactDetails(string handle, string registrantName, DomainContactSearchModel input)
        {
            return CallApi<DomainContactModel>("api/DomainRegistration/GetContactDetails", input, registrantName, handle);
        }

        public ContactCreationResultModel CreateContact(DomainContactModel input)
        {
            return CallApi<ContactCreationResultModel>("api/DomainRegistration/CreateContact", input);
        }

        public ContactCreationResultModel UpdateContact(DomainContactModel input)
        {
            return CallApi<ContactCreationResultModel>("api/DomainRegistration/UpdateContact", input);
        }

        /// <summary>
        /// This uses the same argument order as GetContactDetails (search model, registrantName,
        /// handle), so both calls identify a contact the same way.
        /// </summary>
        public StatusModel DeleteContact(string handle, string registrantName, DomainContactSearchModel input)
        {
            return CallApi<StatusModel>("api/DomainRegistration/DeleteContact", input, registrantName, handle);
        }

        public StatusModel CopyContact(CopyContactModel input)
        {
            return CallApi<StatusModel>("api/DomainRegistration/CopyContact", input);
        }

        public StatusModel CheckConnectivity(ConnectivityModel input)
        {
            return CallApi<StatusModel>("api/DomainRegistration/CheckConnectivity", input);
        }

        /// <summary>
        /// The registrant id is passed separately from the migration model and after it.
        /// MigrateContacts follows the same pattern.
        /// </summary>
        public StatusModel MigrateDomains(int registrantId, MigrateRegisteredDomainsModel input)
        {
            return CallApi<StatusModel>("api/DomainRegistration/MigrateDomains", input, registrantId);
        }

        public StatusModel MigrateContacts(int registrantId, MigrateDomainRegistrationContactModel input)
        {
            return CallApi<StatusModel>("api/DomainRegistration/MigrateContacts", input, registrantId);
        }
    }
}
