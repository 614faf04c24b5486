/*
 * Declares the calls that test and discover an Exchange setup. Connectivity and domain controllers
 * are found from connection settings, and server lists come either from settings or from a stored
 * server role id.
 */
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeServerTransaction
    {
        StatusDto CheckExchangeServerConnectivity(ExchangeSettingsDto exchangeSettingsDto);

        DomainControllerListDto GetExchangeDomainControllers(ExchangeSettingsDto exchangeSettingsDto);

        ExchangeServerListDto GetExchangeServers(ExchangeSettingsDto exchangeSettingsDto);
        /// <summary>
        /// Mailbox and CAS server lists are found by role id only, public-folder servers by
        /// settings only, and general servers either way.
        /// </summary>
        ExchangeServerListDto GetExchangeServers(int serverRoleId);
        ExchangeServerListDto GetExchangeMbxServers(int serverRoleId);
        ExchangeServerListDto GetExchangePublicFolderServers(ExchangeSettingsDto exchangeSettingsDto);
        ExchangeServerListDto GetExchangeCasServers(int serverRoleId);
    }
}
