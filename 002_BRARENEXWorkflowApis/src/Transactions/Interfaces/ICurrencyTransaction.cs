using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for currencies. It has no add or delete, only read and update.
    /// </summary>
    public interface ICurrencyTransaction
    {
        CurrencyDto GetCurrencyDetails(int currencyId);

        CurrenciesDto GetCurrencies(CurrencySearchDto currency);

        StatusDto UpdateCurrency(CurrencyDto currency);
    }
}
