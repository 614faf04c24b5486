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

        /// <summary>The server of the role asked in a data centre; the panel keeps no data centres, so none.</summary>
        Models.Servers.DatacenterDetailsDto GetDestinationDatacenterDetails(int dataCenterId, string zone, int serverRoleId, int apiUserId);
    }
}
