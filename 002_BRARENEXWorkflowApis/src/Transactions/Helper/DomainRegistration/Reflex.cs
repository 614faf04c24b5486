using BRARENEX.Common.Helpers;
using BRARENEX.DAL;
using BRARENEX.Workflow.Apis.Globals;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.TransferedDomain;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;
using System.Net.Http;
using BRARENEX.Workflow.Apis.Resources;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration
{
    /// <summary>
    /// Adapter for the ZA registry. Every override below returns null and never calls the client,
    /// so callers get null, not an error string, for every operation.
    /// </summary>
    public class Reflex : DomainRegistrationBase
    {
        IErrorLogTransaction _logger;
        ZARegistry.Interfaces.IZARegistryClient _zaRegistryClient;

        public Reflex(Models.DomainRegistration.DomainRegistrationSettingsDto settings, IErrorLogTransaction logger) : base(settings, logger)
        {
            _logger = logger;
            _zaRegistryClient = new ZARegistry.ZARegistryClient();

            // The registry client is configured only from the ZACoZA settings, whatever other
            // registrar values the settings object carries.
            var s = new ZARegistry.Settings()
            {
                EppDomain = settings.ZACoZAHost,
                EppPort = settings.ZACoZAPort,
                Username = settings.ZACoZAUsername,
                Password = settings.ZACoZAPassword
            };

            // Init runs once, here in the constructor, so every instance connects with the host,
            // port and login from the settings it was built with; later changes to those settings
            // do not reach an existing instance.
            _zaRegistryClient.Init(s);
        }

        public override string CheckDomain(DomainAvailabilityDto inputDto)
        {
            return null;
        }
        public override string RegisterDomain(RegisteredDomainDto inputDto)
        {
            return null;
        }

        public override DomainContactsDto GetWhoisInfo(DomainDto inputDto)
        {
            return null;
        }

        public override string ChangeContacts(DomainDto inputDto)
        {
            return null;
        }

        /// <summary>
        /// isLocked is never assigned, so the caller's value comes back unchanged.
        /// </summary>
        public override string GetDomainLockStatus(string domainName, ref bool isLocked)
        {
            return null;
        }

        public override string SetDomainLockStatus(DomainDto inputDto)
        {
            return null;
        }

        public override string RenewServices(DomainDto inputDto)
        {
            return null;
        }

        public override string ExtendDuration(DomainDto inputDto)
        {
            return null;
        }

        public override string ChangeNameServer(DomainDto inputDto)
        {
            return null;
        }

        public override TransferedDomainDto TransferDomain(DomainDto inputDto)
        {
            return null;
        }

        public override DomainAuthInfoDto ResetAuthInfo(string domainName)
        {
            return null;
        }

        public override DomainAuthInfoDto GetAuthInfo(string domainName)
        {
            return null;
        }

        public override string EmailEppKeyToRegistrant(DomainDto inputDto)
        {
            return null;
        }

        /// <summary>
        /// Returns null, not a StatusDto, even though the constructor already ran Init, so callers
        /// must treat null as no result.
        /// </summary>
        public override StatusDto CheckConnectivity()
        {
            return null;
        }

        /// <summary>
        /// handle is left as passed in; no contact is created and no new handle is returned.
        /// </summary>
        public override StatusDto CreateContact(DomainContactDto input, ref string handle)
        {
            return null;
        }

        public override StatusDto UpdateContact(DomainContactDto input, ref string handle)
        {
            return null;
        }

        public override DomainContactDto GetContactDetails(string handle)
        {
            return null;
        }

        public override StatusDto DeleteContact(string handle)
        {
            return null;
        }

        public override string PurchaseService(DomainDto inputDto)
        {
            return null;
        }

        public override string EnableEnomPrivacy(DomainDto inputDto)
        {
            return null;
        }

        public override string SetDomainPassword(DomainDto inputDto)
        {
            return null;
        }

        public override string GetWPPSInfo(DomainDto inputDto)
        {
            return null;
        }

        public override string GetAllDomainsUnderAnAccount(DomainDto inputDto)
        {
            return null;
        }

        public override string GetOrderStatus(DomainDto inputDto)
        {
            return null;
        }

        /// <summary>
        /// Both arguments are ignored; null is returned whatever page or detail flag is asked for.
        /// </summary>
        public override ContactsDto ListContacts(bool withDetails = false, PaginationDto input = null)
        {
            return null;
        }
    }
}
