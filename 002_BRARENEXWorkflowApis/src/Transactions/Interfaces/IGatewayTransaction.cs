/*
 * Declares payment gateway operations. They list all gateways or a user's gateways, read and save
 * gateway settings and config variables, store per-user currency settings, delete gateways and
 * look up a gateway transaction. Per-user calls take a user or owner id next to the gateway id.
 */
using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IGatewayTransaction
    {
        GatewaysDto GetAllGateways(GatewaySearchDto creteria);
        UserGatewaysDto GetUserGateways(UserGatewaySearchDto creteria);

        GatewayConfigVariablesDto GetGatewayConfigVariables(int gatewayId, int ownerId);
        GatewayConfigVariablesDto AddUserGatewayConfig(GatewayConfigVariablesDto gatewayConfig, int userId);
        GatewayDto GetGatewaySettings(int gatewayId);
        GatewayDto AddGatewaySettings(GatewayDto gatewayDto);
        GatewayDto EditGatewaySettings(GatewayDto gatewayDto);
        GatewayConfigVariablesDto AddGatewayConfigVariables(GatewayConfigVariablesDto gatewayConf);
        /// <summary>
        /// Takes the gateway id and user id as separate arguments next to the currency setting.
        /// </summary>
        GatewayCurrencySettingDto AddUpdateUserGatewayCurrencySetting(GatewayCurrencySettingDto gatewayCurrencySetting, int gatewayId, int userId);
        StatusDto DeleteGateway(int apiUserId, int gatewayId);

        /// <summary>
        /// Looked up by a string transaction key, not an integer id.
        /// </summary>
        GatewayTransactionDto GetGatewayTransactionDetails(string transactionKey);
    }
}
