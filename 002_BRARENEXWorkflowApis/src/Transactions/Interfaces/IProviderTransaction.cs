using BRARENEX.Workflow.Apis.Models.Providers;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for looking up provider types and details.
    /// </summary>
    public partial interface IProviderTransaction
    {
        ProvidersDto GetProviderTypes(ProviderSearchDto providerType);

        ProviderDto GetProviderDetail(int providerId);

        ProviderDto[] GetPublicProviders(int roleTypeId);
    }
}
