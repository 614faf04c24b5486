using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for moving mailboxes to the cloud through migration endpoints and batches.
    /// </summary>
    public interface IExchangeHybridMigrationTransaction
    {
        /// <summary>
        /// Most calls here take the server role id and tenant id that locate the target.
        /// </summary>
        ExchangeMigrationEndpointDto CreateMigrationEndpoint(ExchangeMigrationEndpointDto emepDto, int serverRoleId,
            string tenantId);
        StatusDto CreateMigrationBatch(NewMigrationBatchDto mbDto, int serverRoleId, string tenantId);
        /// <summary>
        /// Batches are addressed by name, not by numeric id.
        /// </summary>
        StatusDto StartMigrationBatch(string batchName, int serverRoleId, string tenantId);
        /// <summary>
        /// Takes two user ids and the on-premises organization id that the other batch calls do not
        /// need.
        /// </summary>
        StatusDto CompleteMigrationBatch(int conditionalApiUserId, int apiUserId, string batchName, int serverRoleId, string tenantId, int onPremisesOrgId);
        StatusDto RemoveMigrationBatch(string batchName, int serverRoleId, string tenantId);
        MigrationBatchListDto GetMigrationBatches(string endpointName, int serverRoleId, string tenantId);
        MigrationUserListDto GetMigrationUsers(string batchName, int serverRoleId, string tenantId);
        /// <summary>
        /// Lists endpoints from a search DTO without a server role id or tenant id.
        /// </summary>
        ExchangeMigrationEndpointListsDto ExchangeMigrationEndpointList(ExchangeMigrationEndpointSearchDto searchDetails);
        StatusDto RemoveMigrationUser(string migrationUserName, int serverRoleId, string tenantId);
    }
}
