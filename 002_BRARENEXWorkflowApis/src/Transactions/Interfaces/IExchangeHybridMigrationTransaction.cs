/*
 * Declares Exchange hybrid migration of endpoints, batches and batch users into an Office 365
 * tenant. One set addresses the server by serverRoleId and returns StatusDto or list DTOs. The
 * other set passes the on-premises Exchange URL and service-account credentials on every call and
 * returns workflow ops DTOs or plain lists. Batches are created, started, completed and removed by
 * batchName with the tenantId.
 */
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeHybridMigrationTransaction
    {
        /// <summary>
        /// serverRoleId picks the server role and tenantId the target tenant; the endpoint DTO is
        /// returned.
        /// </summary>
        ExchangeMigrationEndpointDto CreateMigrationEndpoint(ExchangeMigrationEndpointDto emepDto, int serverRoleId,
            string tenantId);
        StatusDto CreateMigrationBatch(NewMigrationBatchDto mbDto, int serverRoleId, string tenantId);
        StatusDto StartMigrationBatch(string batchName, int serverRoleId, string tenantId);
        /// <summary>
        /// Also takes conditionalApiUserId, apiUserId and onPremisesOrgId, which the other
        /// serverRoleId batch members do not.
        /// </summary>
        StatusDto CompleteMigrationBatch(int conditionalApiUserId, int apiUserId, string batchName, int serverRoleId, string tenantId, int onPremisesOrgId);
        StatusDto RemoveMigrationBatch(string batchName, int serverRoleId, string tenantId);
        MigrationBatchListDto GetMigrationBatches(string endpointName, int serverRoleId, string tenantId);
        MigrationUserListDto GetMigrationUsers(string batchName, int serverRoleId, string tenantId);
        ExchangeMigrationEndpointListsDto ExchangeMigrationEndpointList(ExchangeMigrationEndpointSearchDto searchDetails);
        /// <summary>
        /// Removes one migrated user by name, not a whole batch.
        /// </summary>
        StatusDto RemoveMigrationUser(string migrationUserName, int serverRoleId, string tenantId);

        // The forms ExchangeHybridMigrationController calls: the on-premises Exchange at exchangeUrl
        // with its service account.
        BRARENEX.Workflow.Dto.ExchangeMigrationEndpointOpsDto CreateMigrationEndpoint(ExchangeMigrationEndpointDto emepDto, string exchangeUrl, string tenantId, string userName, string password, string userDomain, string localDomain);
        /// <summary>
        /// Takes userDomain but no localDomain, unlike the credential form of
        /// CreateMigrationEndpoint.
        /// </summary>
        System.Collections.Generic.List<ExchangeMigrationEndpointDto> GetAllMigrationEndpoints(string exchangeUrl, string tenantId, string userName, string password, string userDomain);
        /// <summary>
        /// targetDeliveryDomain is passed only when a batch is created.
        /// </summary>
        BRARENEX.Workflow.Dto.ExchangeMigrationBatchOpsDto CreateMigrationBatch(NewMigrationBatchDto mbDto, string exchangeUrl, string tenantId, string targetDeliveryDomain, string userName, string password, string userDomain);
        System.Collections.Generic.List<MigrationBatchDto> GetMigrationBatches(string exchangeUrl, string tenantId, string userName, string password, string userDomain);
        /// <summary>
        /// The batch is named, with no endpoint, as in the serverRoleId form.
        /// </summary>
        BRARENEX.Workflow.Dto.ExchangeMigrationBatchOpsDto StartMigrationBatch(string exchangeUrl, string batchName, string tenantId, string userName, string password, string userDomain);
        /// <summary>The batch staged with the id (its mailbox staging row), null when there is none.</summary>
        MigrationBatchDto GetMigrationBatchById(int batchId);
        /// <summary>
        /// completeImmediate, an optional completeDateTime and optional expirationHours choose how
        /// completion is scheduled; the nullable values may be left empty.
        /// </summary>
        BRARENEX.Workflow.Dto.ExchangeMigrationBatchOpsDto CompleteMigrationBatch(string exchangeUrl, string batchName, bool completeImmediate, System.DateTime? completeDateTime, int? expirationHours, string tenantId, string userName, string password, string userDomain);
        BRARENEX.Workflow.Dto.ExchangeMigrationBatchOpsDto RemoveMigrationBatch(string exchangeUrl, string batchName, string tenantId, string userName, string password, string userDomain);
        /// <summary>
        /// migrationStatus is a string filter on the batch's users.
        /// </summary>
        System.Collections.Generic.List<MigrationUserDto> GetMigrationBatchUsers(string exchangeUrl, string batchName, string migrationStatus, string tenantId, string userName, string password, string userDomain);
        /// <summary>
        /// deleteDataFromService chooses whether the service's data for the user is deleted as
        /// well.
        /// </summary>
        BRARENEX.Workflow.Dto.ExchangeMigrationBatchOpsDto RemoveMigrationBatchUser(string exchangeUrl, string migrationUserName, string tenantId, string userName, string password, bool deleteDataFromService, string userDomain);
    }
}
