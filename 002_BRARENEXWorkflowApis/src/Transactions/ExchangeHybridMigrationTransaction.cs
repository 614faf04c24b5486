/*
 * Every migration endpoint, batch and user is sent to the service as an Office365ObjectPDto: the
 * on-premises Exchange address as tenant name, a kind, a name, and all other data as string
 * properties. Writes go through Run, which opens an Office 365 endpoint for that address, calls
 * one operation and turns its status, or any exception, into an ExchangeMigrationBatchOpsDto.
 * Reads go through List, which fetches every object of one kind, and their properties are mapped
 * back into DTOs. The server-role overloads at the end get an address from ServerIp and call the
 * address-based methods with null credentials. GetMigrationBatchById alone reads the local
 * database instead of the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Constants;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Dto;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Moves mailboxes of an on-premises Exchange organization to Office 365: its migration endpoints,
    /// batches and their users are kept by the migration service of the Office 365 endpoint, reached at
    /// the address of the on-premises Exchange (the tenant name of the migration objects).
    /// </summary>
    public class ExchangeHybridMigrationTransaction : TransactionBase, IExchangeHybridMigrationTransaction
    {
        /// <summary>
        /// Created on first use by the Endpoints getter; assigning Endpoints before the first call
        /// makes every later call use that instance instead.
        /// </summary>
        private IEndpointsTransaction _endpointsTransaction;

        public ExchangeHybridMigrationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IEndpointsTransaction Endpoints
        {
            // The first read creates an EndpointsTransaction and caches it, so all later calls
            // share one instance.
            get { return _endpointsTransaction ?? (_endpointsTransaction = new EndpointsTransaction()); }
            set { _endpointsTransaction = value; }
        }

        /// <summary>
        /// Builds the request that every call sends; a null properties argument becomes an empty
        /// dictionary, so Properties is never null in a request built here.
        /// </summary>
        static Office365ObjectPDto Item(string exchangeUrl, string kind, string name, Dictionary<string, string> properties = null) =>
            new Office365ObjectPDto { TenantName = exchangeUrl, Kind = kind, Name = name, Properties = properties ?? new Dictionary<string, string>() };

        /// <summary>The service's answer to the operation; a failure with its errors, or with the reason it could not be reached.</summary>
        ExchangeMigrationBatchOpsDto Run(string exchangeUrl, Func<IOffice365Endpoint, StatusPDto> operation)
        {
            // Any exception, whether from opening the endpoint, from building the request inside
            // the lambda or from the operation itself, becomes a result with Succeeded false and
            // the exception message, so Run itself does not throw.
            try
            {
                // The endpoint is disposed when the operation returns or throws, so each call
                // opens its own endpoint for the given address.
                using (var office365 = Endpoints.GetOffice365Endpoint(exchangeUrl))
                {
                    var answer = operation(office365);
                    // Errors are joined with "; ", so the errors "a" and "b" give the message "a;
                    // b"; a null error list gives an empty message.
                    return new ExchangeMigrationBatchOpsDto { Succeeded = answer.IsSucceed, Message = string.Join("; ", answer.Errors ?? new List<string>()) };
                }
            }
            catch (Exception ex)
            {
                return new ExchangeMigrationBatchOpsDto { Succeeded = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Fetches every object of one kind, with name and filter placed in the request's name and
        /// properties. Unlike Run, this catches nothing, so exceptions reach the caller; a null
        /// Objects list becomes an empty list.
        /// </summary>
        List<Office365ObjectPDto> List(string exchangeUrl, string kind, string name = null, Dictionary<string, string> filter = null)
        {
            using (var office365 = Endpoints.GetOffice365Endpoint(exchangeUrl))
            {
                return office365.GetMigrationObjects(Item(exchangeUrl, kind, name, filter)).Objects ?? new List<Office365ObjectPDto>();
            }
        }

        /// <summary>
        /// Gives null both when the item has no properties and when the key is missing, so the
        /// mapped DTO fields become null instead of failing.
        /// </summary>
        static string Property(Office365ObjectPDto item, string name) =>
            item.Properties != null && item.Properties.TryGetValue(name, out var value) ? value : null;

        public ExchangeMigrationEndpointOpsDto CreateMigrationEndpoint(ExchangeMigrationEndpointDto emepDto, string exchangeUrl, string tenantId, string userName, string password, string userDomain, string localDomain)
        {
            var ret = Run(exchangeUrl, o => o.NewMigrationObject(Item(exchangeUrl, Office365Kinds.MigrationEndpoint, emepDto.MigrationEndpointName, new Dictionary<string, string>
            {
                ["RemoteServer"] = emepDto.RemoteServer ?? exchangeUrl,
                ["EmailAddress"] = emepDto.EmailAddress,
                ["PrivilegedUserLogin"] = emepDto.PrivilegedUserLogin ?? (string.IsNullOrEmpty(userDomain) ? userName : userDomain + "\\" + userName),
                ["MaxConcurrentMigrations"] = emepDto.MaxConcurrentMigrations.ToString(),
                ["MaxConcurrentIncrementalSyncs"] = emepDto.MaxConcurrentIncrementalSyncs.ToString()
            })));
            // Copies the shared outcome into the endpoint-specific result type.
            return new ExchangeMigrationEndpointOpsDto { Succeeded = ret.Succeeded, Message = ret.Message };
        }

        /// <summary>
        /// Every listed endpoint is marked Succeeded, and the two concurrency limits are turned
        /// back into numbers with ToInt32 from the strings written by CreateMigrationEndpoint.
        /// </summary>
        public List<ExchangeMigrationEndpointDto> GetAllMigrationEndpoints(string exchangeUrl, string tenantId, string userName, string password, string userDomain) =>
            List(exchangeUrl, Office365Kinds.MigrationEndpoint).Select(x => new ExchangeMigrationEndpointDto
            {
                MigrationEndpointName = x.Name,
                RemoteServer = Property(x, "RemoteServer"),
                EmailAddress = Property(x, "EmailAddress"),
                PrivilegedUserLogin = Property(x, "PrivilegedUserLogin"),
                MaxConcurrentMigrations = ToInt32(Property(x, "MaxConcurrentMigrations")),
                MaxConcurrentIncrementalSyncs = ToInt32(Property(x, "MaxConcurrentIncrementalSyncs")),
                Succeeded = true
            }).ToList();

        public ExchangeMigrationBatchOpsDto CreateMigrationBatch(NewMigrationBatchDto mbDto, string exchangeUrl, string tenantId, string targetDeliveryDomain, string userName, string password, string userDomain)
        {
            // The targetDeliveryDomain argument takes precedence over the DTO's value. Users go as
            // one comma-joined string, so ["a@x", "b@x"] becomes "a@x,b@x", and a null list
            // becomes an empty string.
            var ret = Run(exchangeUrl, o => o.NewMigrationObject(Item(exchangeUrl, Office365Kinds.MigrationBatch, mbDto.Name, new Dictionary<string, string>
            {
                ["EndpointName"] = mbDto.EndpointName,
                ["TargetDeliveryDomain"] = targetDeliveryDomain ?? mbDto.TargetDeliveryDomain,
                ["Users"] = string.Join(",", mbDto.Users ?? new List<string>())
            })));
            // IsCreated mirrors Succeeded, so callers that check either flag see the same outcome.
            ret.IsCreated = ret.Succeeded;
            return ret;
        }

        /// <summary>
        /// CompleteAfter is kept only when the service's string parses as a DateTime; otherwise it
        /// is null, and that includes a missing property.
        /// </summary>
        public List<MigrationBatchDto> GetMigrationBatches(string exchangeUrl, string tenantId, string userName, string password, string userDomain) =>
            List(exchangeUrl, Office365Kinds.MigrationBatch).Select(x => new MigrationBatchDto
            {
                Identity = x.Name,
                EndpointName = Property(x, "EndpointName"),
                TargetDeliveryDomain = Property(x, "TargetDeliveryDomain"),
                Status = Property(x, "Status"),
                TotalCount = ToInt32(Property(x, "TotalCount")),
                CompleteAfter = DateTime.TryParse(Property(x, "CompleteAfter"), out var after) ? after : (DateTime?)null
            }).ToList();

        /// <summary>
        /// Starting a batch is a state change that sends Action=Start for the named batch.
        /// </summary>
        public ExchangeMigrationBatchOpsDto StartMigrationBatch(string exchangeUrl, string batchName, string tenantId, string userName, string password, string userDomain) =>
            Run(exchangeUrl, o => o.SetMigrationBatchState(Item(exchangeUrl, Office365Kinds.MigrationBatch, batchName, new Dictionary<string, string> { ["Action"] = "Start" })));

        /// <summary>
        /// Reads the local database, not the service. Only a staging row with this id and the
        /// mailbox-migration-batch staging type matches, and the result is null when none does.
        /// </summary>
        public MigrationBatchDto GetMigrationBatchById(int batchId) =>
            new UnitOfWork().Repository<ExgMailboxStaging>().Where(x => x.Id == batchId && x.ExgStagingTypeId == (int)ExgStagingTypes.MailboxMigrationBatch)
                .Select(x => new MigrationBatchDto { BatchId = x.Id, Identity = x.Name }).FirstOrDefault();

        /// <summary>Completes the batch now, or at completeDateTime (expirationHours after now when no time is given).</summary>
        public ExchangeMigrationBatchOpsDto CompleteMigrationBatch(string exchangeUrl, string batchName, bool completeImmediate, DateTime? completeDateTime, int? expirationHours, string tenantId, string userName, string password, string userDomain)
        {
            // The precedence is as follows. completeImmediate drops any time. Otherwise an
            // explicit completeDateTime wins. Otherwise expirationHours is added to the current
            // UTC time, so 24 at 10:00 UTC gives 10:00 UTC on the next day. With none of these,
            // Complete is sent without CompleteAfter.
            var after = completeImmediate ? (DateTime?)null : completeDateTime ?? (expirationHours != null ? DateTime.UtcNow.AddHours(expirationHours.Value) : (DateTime?)null);
            var properties = new Dictionary<string, string> { ["Action"] = "Complete" };
            if (after != null)
            {
                // The round-trip "o" format keeps full precision and the kind of the value, so a
                // UTC time computed from expirationHours ends in "Z".
                properties["CompleteAfter"] = after.Value.ToString("o");
            }
            // The whole properties dictionary, including a CompleteAfter when one was set, goes
            // with the request.
            return Run(exchangeUrl, o => o.SetMigrationBatchState(Item(exchangeUrl, Office365Kinds.MigrationBatch, batchName, properties)));
        }

        /// <summary>
        /// Removal sends only the kind and the name, with an empty property set.
        /// </summary>
        public ExchangeMigrationBatchOpsDto RemoveMigrationBatch(string exchangeUrl, string batchName, string tenantId, string userName, string password, string userDomain) =>
            Run(exchangeUrl, o => o.RemoveMigrationObject(Item(exchangeUrl, Office365Kinds.MigrationBatch, batchName)));

        /// <summary>
        /// Filtering happens locally after every migration user is listed. A null or empty
        /// batchName or migrationStatus switches that filter off, and matches ignore case;
        /// batchName is compared with each user's BatchId property.
        /// </summary>
        public List<MigrationUserDto> GetMigrationBatchUsers(string exchangeUrl, string batchName, string migrationStatus, string tenantId, string userName, string password, string userDomain) =>
            List(exchangeUrl, Office365Kinds.MigrationUser).Where(x => (string.IsNullOrEmpty(batchName) || string.Equals(Property(x, "BatchId"), batchName, StringComparison.OrdinalIgnoreCase))
                && (string.IsNullOrEmpty(migrationStatus) || string.Equals(Property(x, "Status"), migrationStatus, StringComparison.OrdinalIgnoreCase)))
            .Select(x => new MigrationUserDto { Identity = x.Name, BatchId = Property(x, "BatchId"), Status = Property(x, "Status") }).ToList();

        /// <summary>
        /// The flag is sent as bool.ToString(), which is "True" or "False".
        /// </summary>
        public ExchangeMigrationBatchOpsDto RemoveMigrationBatchUser(string exchangeUrl, string migrationUserName, string tenantId, string userName, string password, bool deleteDataFromService, string userDomain) =>
            Run(exchangeUrl, o => o.RemoveMigrationObject(Item(exchangeUrl, Office365Kinds.MigrationUser, migrationUserName,
                new Dictionary<string, string> { ["DeleteDataFromService"] = deleteDataFromService.ToString() })));

        #region The forms by server role

        public ExchangeMigrationEndpointDto CreateMigrationEndpoint(ExchangeMigrationEndpointDto emepDto, int serverRoleId, string tenantId)
        {
            // The DTO's PrivilegedUserLogin is passed as userName with no domain, so the login
            // sent is that same value whichever fallback branch applies. The outcome is written
            // into the caller's DTO, which is then returned.
            var ret = CreateMigrationEndpoint(emepDto, ServerIp(serverRoleId), tenantId, emepDto.PrivilegedUserLogin, emepDto.PrivilegedUserPassword, null, null);
            emepDto.Succeeded = ret.Succeeded;
            emepDto.Message = ret.Message;
            return emepDto;
        }

        /// <summary>
        /// The DTO's TargetDeliveryDomain is passed as the override, so the inner fallback chooses
        /// the same value either way.
        /// </summary>
        public StatusDto CreateMigrationBatch(NewMigrationBatchDto mbDto, int serverRoleId, string tenantId) =>
            CreateMigrationBatch(mbDto, ServerIp(serverRoleId), tenantId, mbDto.TargetDeliveryDomain, null, null, null);

        public StatusDto StartMigrationBatch(string batchName, int serverRoleId, string tenantId) =>
            StartMigrationBatch(ServerIp(serverRoleId), batchName, tenantId, null, null, null);

        /// <summary>
        /// Always completes immediately, without a CompleteAfter time.
        /// </summary>
        public StatusDto CompleteMigrationBatch(int conditionalApiUserId, int apiUserId, string batchName, int serverRoleId, string tenantId, int onPremisesOrgId) =>
            CompleteMigrationBatch(ServerIp(serverRoleId), batchName, true, null, null, tenantId, null, null, null);

        public StatusDto RemoveMigrationBatch(string batchName, int serverRoleId, string tenantId) =>
            RemoveMigrationBatch(ServerIp(serverRoleId), batchName, tenantId, null, null, null);

        /// <summary>
        /// The endpoint filter here is an exact, case-sensitive comparison, unlike the
        /// case-insensitive filters in GetMigrationBatchUsers; a null or empty endpointName returns
        /// every batch.
        /// </summary>
        public MigrationBatchListDto GetMigrationBatches(string endpointName, int serverRoleId, string tenantId) => new MigrationBatchListDto
        {
            Succeeded = true,
            MigrationBatches = GetMigrationBatches(ServerIp(serverRoleId), tenantId, null, null, null).Where(x => string.IsNullOrEmpty(endpointName) || x.EndpointName == endpointName).ToList()
        };

        /// <summary>
        /// The status filter is null, so every user of the batch is returned, or every migration
        /// user when batchName is empty.
        /// </summary>
        public MigrationUserListDto GetMigrationUsers(string batchName, int serverRoleId, string tenantId) =>
            new MigrationUserListDto { Succeeded = true, MigrationUsers = GetMigrationBatchUsers(ServerIp(serverRoleId), batchName, null, tenantId, null, null, null) };

        public ExchangeMigrationEndpointListsDto ExchangeMigrationEndpointList(ExchangeMigrationEndpointSearchDto searchDetails) =>
            new ExchangeMigrationEndpointListsDto { Succeeded = true, MigrationEndpoints = GetAllMigrationEndpoints(ServerIp(searchDetails.ServerRoleId), null, null, null, null) };

        /// <summary>
        /// DeleteDataFromService is always sent as "False" from this overload.
        /// </summary>
        public StatusDto RemoveMigrationUser(string migrationUserName, int serverRoleId, string tenantId) =>
            RemoveMigrationBatchUser(ServerIp(serverRoleId), migrationUserName, tenantId, null, null, false, null);

        #endregion
    }
}
