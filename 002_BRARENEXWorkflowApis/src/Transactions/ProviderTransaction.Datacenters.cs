namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class ProviderTransaction
    {
        /// <summary>The panel keeps no data centres: no server is found in one.</summary>
        public Models.Servers.DatacenterDetailsDto GetDestinationDatacenterDetails(int dataCenterId, string zone, int serverRoleId, int apiUserId) => null;
    }
}
