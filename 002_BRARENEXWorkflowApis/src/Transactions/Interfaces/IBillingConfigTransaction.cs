using BRARENEX.Workflow.Apis.Models.BillingConfig;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for owner-level billing configuration and per-user billing settings.
    /// </summary>
    public interface IBillingConfigTransaction
    {
        BillingConfigDto AddOrUpdateBillingConfig(BillingConfigDto billingConfig);

        /// <summary>
        /// Looked up by owner, while the user methods below are looked up by user.
        /// </summary>
        BillingConfigDto GetBillingConfig(int ownerId);

        BillingSettingsDto GetUserBillingSettings(int userId);

        UserBillingConfigDto GetUserBillingConfig(int userId);

        UserBillingConfigDto GetUserBillingStateDurations(int userId);

        UserBillingCreditDto UpdateUserBillingConfig(UserBillingCreditDto userBillingConfig);

        PurchaseLimitDto GetUserPurchaseLimit(int userId);

        /// <summary>
        /// Each of the three toggles takes an owner id and an enabled flag, and returns the owner's
        /// whole config.
        /// </summary>
        BillingConfigDto SetBillingStatus(bool enabled, int ownerId);

        BillingConfigDto SetGatewaysStatus(bool enabled, int ownerId);

        BillingConfigDto SetTaxStatus(bool enabled, int ownerId);

        /// <summary>
        /// Currency config is kept per owner and sits beside the billing config.
        /// </summary>
        CurrencyConfigDto GetCurrencyConfig(int ownerId);

        CurrencyConfigDto UpdateCurrencyConfig(CurrencyConfigDto currencyConfig);
    }
}
