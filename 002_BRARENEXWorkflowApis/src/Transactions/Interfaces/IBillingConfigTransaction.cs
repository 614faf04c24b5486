/*
 * Declares reading and writing of billing configuration at two levels. At owner level there are
 * the billing, gateway and tax status switches and the currency settings. At user level there are
 * billing settings, state durations and the purchase limit. Owner calls are keyed by ownerId and
 * user calls by userId.
 */
using BRARENEX.Workflow.Apis.Models.BillingConfig;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IBillingConfigTransaction
    {
        int AddOrUpdateBillingConfig(BillingConfigDto billingConfig, int apiUserId);

        int UpdateBillingConfig(BillingConfigDto billingConfig, int billingConfigId, int ownerId);

        /// <summary>
        /// currency defaults to null, so callers may omit it.
        /// </summary>
        BillingConfigDto GetBillingConfig(int ownerId, string currency = null);

        BillingSettingsDto GetUserBillingSettings(int userId, string currency = null);

        UserBillingConfigDto GetUserBillingConfig(int userId, int apiUserId);

        UserBillingConfigDto GetUserBillingStateDurations(int userId);

        UserBillingConfigDto UpdateUserBillingConfig(UserBillingConfigDto userBillingConfig);

        PurchaseLimitDto GetUserPurchaseLimit(int userId);

        BillingConfigDto SetBillingStatus(int ownerId, string status);

        BillingConfigDto SetGatewaysStatus(int ownerId, string status);

        BillingConfigDto SetTaxStatus(int ownerId, string status);

        CurrencyConfigDto GetCurrencyConfig(int ownerId);

        CurrencyConfigDto UpdateCurrencyConfig(CurrencyConfigDto currencyConfig, int ownerId);
    }
}
