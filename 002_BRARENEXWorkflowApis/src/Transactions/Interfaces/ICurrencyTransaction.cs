/*
 * Declares currency lookup by id, a searched listing, add-or-update by an API user, and a check
 * whether an owner may use a currency, returned as a DTO.
 */
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ICurrencyTransaction
    {
        CurrencyDto GetCurrencyById(int currencyId);

        CurrenciesDto GetCurrencyList(CurrencySearchDto currency);

        StatusDto AddOrUpdateCurrency(CurrencyDto currency, int apiUserId);

        CurrencyAuthorizationDto HasAcccessToCurrency(int ownerId, int currencyId);
    }
}
