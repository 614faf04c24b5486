using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration
{
    public class DomainRegistrationFactory
    {
        /// <summary>
        /// The registrar that the registrant's name names: Reflex for the .za registry, Gandi; null for a
        /// registrar whose client is not built (Enom).
        /// </summary>
        public static DomainRegistrationBase Create(string registrantName, DomainRegistrationSettingsDto settingsDto, IErrorLogTransaction _logger)
        {
            return registrantName == RegistrantConstants.Reflex ? new Reflex(settingsDto, _logger)
                : registrantName == RegistrantConstants.Gandi ? new Gandi(settingsDto, _logger) : (DomainRegistrationBase)null;
        }
    }
}
