using BRARENEX.Model;
using BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration.Enom;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration
{
    public class DomainRegistrationFactory
    {
        /// <summary>
        /// Ignores registrantName and always returns the Enom implementation, whatever settings are
        /// passed.
        /// </summary>
        public static DomainRegistrationBase Create(string registrantName, DomainRegistrationSettingsDto settingsDto, IErrorLogTransaction _logger)
        {
            return new EnomDomainRegistrationTransaction(settingsDto, _logger);
        }
    }
}
