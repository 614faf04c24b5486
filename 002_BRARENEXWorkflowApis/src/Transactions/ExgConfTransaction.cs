/*
 * Manages the Exchange configuration of one server role by sending commands to the Exchange
 * endpoint of the server that ServerOf finds for that role, and keeps the panel's own records
 * beside them. Mailbox databases and ActiveSync, OWA and Outlook Anywhere settings are read from
 * the server. Databases are also recorded in ExgMailboxDatabase, while pools, public-folder
 * mailboxes, user policy assignments and organization sync settings live only in the database.
 * Server calls go first and Check turns a refusal into an HttpResponseException, so a row is
 * written only after the server has accepted. The route-shaped overloads fill a DTO from their
 * arguments and call the matching DTO method, and a mailbox user's password, photo and expiry
 * calls go on to ExgMailboxTransaction and ExchangeUserPhotoTransaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.InfraApi.Request.ExgMailBoxesDB;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Exchange configuration of a server role: mailbox databases (made on the Exchange server, recorded
    /// with the user they are assigned to in ExgMailboxDatabase), database pools, public-folder mailboxes,
    /// ActiveSync and OWA mailbox policies and Outlook Anywhere, through the Exchange endpoint of the
    /// server that holds the role (the server of a ServerRoleSetting row of that ServerRole).
    /// A refusal of the Exchange server or an unknown name throws an HttpResponseException with its
    /// status (409 for a name in use, 404 for an unknown one, 400 otherwise).
    /// </summary>
    public class ExgConfTransaction : TransactionBase, IExgConfTransaction
    {
        /// <summary>
        /// When this is left null, Exchange() falls back to a new EndpointsTransaction.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public ExgConfTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Mailbox databases

        public ExgMailboxDatabasesDto GetAllExchangeMailboxDatabases(ExgMailboxDatabaseSearchDto exchange)
        {
            // ServerOf throws 404 before any server is contacted when no server holds the role.
            var server = ServerOf(exchange.ServerRoleId);
            // The list follows the server, not the table. A database the server reports is shown
            // even when it is unrecorded, and a recorded one the server no longer reports is left
            // out.
            var onServer = Exchange(server).GetMailboxDatabases(new ExchangeSettingsPDto()).Databases;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var rows = uow.Repository<ExgMailboxDatabase>().Where(x => x.ServerRoleId == exchange.ServerRoleId).ToList();
                // Every user is loaded once, so each row's user name is a dictionary lookup.
                var users = uow.Repository<User>().ToList().ToDictionary(x => x.Id, x => x.UserName);
                // A UserId filter other than 0 also drops every unrecorded database, since those
                // carry user 0.
                var list = onServer.Select(db =>
                {
                    // Rows are matched to the server's databases by name, ignoring case. An
                    // unrecorded database gets id 0, user 0 and no user name.
                    var row = rows.FirstOrDefault(x => string.Equals(x.MailboxDatabaseName, db.Name, StringComparison.OrdinalIgnoreCase));
                    return new ExgMailboxDatabaseDto
                    {
                        MailboxDatabaseId = row?.Id ?? 0,
                        MailboxDatabaseName = db.Name,
                        ServerRoleId = exchange.ServerRoleId,
                        ServerName = db.ServerName ?? server.Name,
                        ServerIp = server.Ip,
                        UserId = row?.UserId ?? 0,
                        UserName = row != null && users.ContainsKey(row.UserId) ? users[row.UserId] : null,
                        DatabasePath = db.EdbFilePath,
                        LogFolderPath = db.LogFolderPath,
                        Mounted = db.IsMounted
                    };
                }).Where(x => exchange.UserId == 0 || x.UserId == exchange.UserId).ToList();
                scope.Complete();
                // The total counts every match left after the user filter, before paging, so the
                // caller can work out the number of pages.
                var total = list.Count;
                // A PageSize of zero or less returns everything. Pages count from 1, so Page 2
                // with PageSize 10 skips 10 and returns up to 10, and a Page of 0 reads as the
                // first.
                if (exchange.PageSize > 0)
                    list = list.Skip(Math.Max(exchange.Page - 1, 0) * exchange.PageSize).Take(exchange.PageSize).ToList();
                return new ExgMailBoxesDBDto { MailboxDatabases = list, TotalRecords = total, Success = true, Code = ((int)HttpStatusCode.OK).ToString() };
            }
        }

        /// <summary>
        /// Only the Exchange server decides whether the name is free; the table is not checked
        /// first.
        /// </summary>
        public StatusDto AddMailboxDatabase(ExgAddMailboxDatabaseDto exchangePfMailboxDto)
        {
            var server = ServerOf(exchangePfMailboxDto.ServerRoleId);
            // A refusal here throws 409, and nothing is recorded.
            Check(Exchange(server).CreateExchangeDatabaseEx(new ExchangeDatabasePDto
            {
                Name = exchangePfMailboxDto.MailboxDatabaseName,
                ServerName = string.IsNullOrEmpty(exchangePfMailboxDto.ServerName) ? server.Name : exchangePfMailboxDto.ServerName,
                EdbFilePath = exchangePfMailboxDto.DatabasePath,
                LogFolderPath = exchangePfMailboxDto.LogFolderPath
            }), HttpStatusCode.Conflict);
            using (var scope = new UnitOfWorkScope())
            {
                // The row repeats the server-name fallback so it names the server the database was
                // made on. Its user is filled in later by AssignMailboxDatabase2User.
                new UnitOfWork().Repository<ExgMailboxDatabase>().Add(new ExgMailboxDatabase
                {
                    MailboxDatabaseName = exchangePfMailboxDto.MailboxDatabaseName,
                    ServerRoleId = exchangePfMailboxDto.ServerRoleId,
                    ServerName = string.IsNullOrEmpty(exchangePfMailboxDto.ServerName) ? server.Name : exchangePfMailboxDto.ServerName,
                    DatabasePath = exchangePfMailboxDto.DatabasePath,
                    LogFolderPath = exchangePfMailboxDto.LogFolderPath
                });
                scope.Complete();
            }
            return Ok("mailbox database added");
        }

        /// <summary>Mounts or dismounts the database on the Exchange server.</summary>
        public StatusDto UpdateMailboxDatabase(ExgUpdateMailboxDatabaseDto exchangePfMailboxDto)
        {
            var endpoint = Exchange(ServerOf(exchangePfMailboxDto.ServerRoleId));
            var database = new ExchangeDatabasePDto { Name = exchangePfMailboxDto.MailboxDatabaseName };
            // Mounted true mounts and false dismounts, and a refusal throws 404. No row changes,
            // because the listing reads mount state from the server.
            Check(exchangePfMailboxDto.Mounted ? endpoint.MountExchangeDatabase(database) : endpoint.DismountExchangeDatabase(database), HttpStatusCode.NotFound);
            return Ok("mailbox database updated");
        }

        public StatusDto DeleteMailboxDatabase(ExgUpdateMailboxDatabaseDto exchangePfMailboxDto)
        {
            // The server delete comes first. Only after it succeeds are the rows of that role and
            // name removed, every matching one if there are several.
            Check(Exchange(ServerOf(exchangePfMailboxDto.ServerRoleId)).DeleteExchangeDatabase(new ExchangeDatabasePDto { Name = exchangePfMailboxDto.MailboxDatabaseName }), HttpStatusCode.NotFound);
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<ExgMailboxDatabase>();
                foreach (var row in repository.Where(x => x.ServerRoleId == exchangePfMailboxDto.ServerRoleId && x.MailboxDatabaseName == exchangePfMailboxDto.MailboxDatabaseName).ToList())
                    repository.Delete(row);
                scope.Complete();
            }
            return Ok("mailbox database deleted");
        }

        /// <summary>Records the user that each named database of the server role is assigned to.</summary>
        public StatusDto AssignMailboxDatabase2User(AssignExgMailboxDatabasesDto exchange)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // An unknown user stops the call before any database is touched.
                if (uow.Repository<User>().Get(exchange.UserId) == null)
                    throw Refusal(HttpStatusCode.NotFound, "user not found");
                var repository = uow.Repository<ExgMailboxDatabase>();
                // A null list assigns nothing. Each name must be a recorded database of this
                // server role or the call throws 404, and the scope is completed only after every
                // name has been found.
                foreach (var name in exchange.MailboxDatabaseNames ?? new List<string>())
                {
                    var row = repository.FirstOrDefault(x => x.ServerRoleId == exchange.ServerRoleId && x.MailboxDatabaseName == name)
                        ?? throw Refusal(HttpStatusCode.NotFound, "mailbox database " + name + " not found");
                    // A database already assigned to another user is moved to this one.
                    row.UserId = exchange.UserId;
                    repository.Update(row);
                }
                scope.Complete();
            }
            return Ok("mailbox databases assigned");
        }

        /// <summary>
        /// The cast narrows the listing to the route's type; the listing builds an
        /// ExgMailBoxesDBDto.
        /// </summary>
        public ExgMailBoxesDBDto GetAllExgMailbaoxesDB(int apiUserId, int serverRoleId, int organizationId, int userId, string filters, string sorts, int page, int pageSize) =>
            (ExgMailBoxesDBDto)GetAllExchangeMailboxDatabases(new ExgMailboxDatabaseSearchDto { ServerRoleId = serverRoleId, OrganizationId = organizationId, UserId = userId, Filters = filters, Sorts = sorts, Page = page, PageSize = pageSize });

        public StatusDto AssignMailboxDatabasesToUser(int apiUserId, int userId, AssignExchangeDatabases input) =>
            AssignMailboxDatabase2User(new AssignExgMailboxDatabasesDto { UserId = userId, ServerRoleId = input.ServerRoleId, MailboxDatabaseNames = input.MailboxDatabaseNames });

        public StatusDto CreateMailBoxesDB(int apiUserId, int serverRoleId, ExgAddMailboxDatabaseDto input)
        {
            // The route's server role overrides whatever the body carries.
            input.ServerRoleId = serverRoleId;
            return AddMailboxDatabase(input);
        }

        public StatusDto UpdateMailBoxesDB(int apiUserId, int serverRoleId, UpdateMailBoxDb input) =>
            UpdateMailboxDatabase(new ExgUpdateMailboxDatabaseDto { ServerRoleId = serverRoleId, MailboxDatabaseName = input.MailboxDatabaseName, Mounted = input.Mounted });

        public StatusDto DeleteMailBoxDB(int apiUserId, int serverRoleId, string mailboxDatabaseName) =>
            DeleteMailboxDatabase(new ExgUpdateMailboxDatabaseDto { ServerRoleId = serverRoleId, MailboxDatabaseName = mailboxDatabaseName });

        #endregion

        #region Mailbox database pools

        public ExgMailboxDatabasePoolsDto GetAllExchangeMailboxDatabasePools(ExgMailboxDatabasePoolSearchDto exchange)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // A ServerRoleId of 0 takes pools of every role, and a pool id above 0 narrows the
                // result to that one pool.
                var pools = uow.Repository<ExgMailboxDatabasePools>().Where(x => exchange.ServerRoleId == 0 || x.ServerRoleId == exchange.ServerRoleId);
                if (exchange.MailboxDatabasePoolId > 0)
                    pools = pools.Where(x => x.Id == exchange.MailboxDatabasePoolId);
                // Ordering by id makes the first pool stable for GetExchangeMailboxDatabasePool.
                var rows = pools.OrderBy(x => x.Id).ToList();
                var users = uow.Repository<User>().ToList().ToDictionary(x => x.Id, x => x.UserName);
                var poolIds = rows.Select(x => x.Id).ToList();
                // Links and databases for all selected pools are fetched at once, using the id
                // lists as Contains filters.
                var links = uow.Repository<ExgMailboxDatabaseToDatabasePool>().Where(x => poolIds.Contains(x.MailboxDatabasePoolId)).ToList();
                var databaseIds = links.Select(x => x.MailboxDatabaseId).ToList();
                var databases = uow.Repository<ExgMailboxDatabase>().Where(x => databaseIds.Contains(x.Id)).ToList();
                scope.Complete();
                // MailboxDatabaseNames is one flat list across all returned pools, not split per
                // pool. TotalRecords is the number of pools.
                return new ExgMailBoxesDBPoolsDto
                {
                    MailboxDatabasePools = rows.Select(x => new ExgMailboxDatabasePoolDto
                    {
                        MailboxDatabasePoolId = x.Id,
                        MailBoxDatabasePoolName = x.MailBoxDatabasePoolName,
                        ServerRoleId = x.ServerRoleId,
                        UserId = x.UserId,
                        UserName = users.ContainsKey(x.UserId) ? users[x.UserId] : null
                    }).ToList(),
                    MailboxDatabaseNames = databases.Select(x => x.MailboxDatabaseName).ToList(),
                    TotalRecords = rows.Count,
                    Success = true,
                    Code = ((int)HttpStatusCode.OK).ToString()
                };
            }
        }

        /// <summary>
        /// Takes the lowest-id pool the search selects, so a search without a pool id gives the
        /// first pool of the role.
        /// </summary>
        public ExgMailboxDatabasePoolDto GetExchangeMailboxDatabasePool(ExgMailboxDatabasePoolSearchDto exchange) =>
            GetAllExchangeMailboxDatabasePools(exchange).MailboxDatabasePools.FirstOrDefault() ?? throw Refusal(HttpStatusCode.NotFound, "mailbox database pool not found");

        public StatusDto AddMailboxDatabasePool(ExgAssignMailboxDatabaseToPoolDto exchangePfMailboxDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<ExgMailboxDatabasePools>();
                // Pool names are unique within a server role, and a duplicate answers 409 before
                // anything is added.
                if (repository.Any(x => x.ServerRoleId == exchangePfMailboxDto.ServerRoleId && x.MailBoxDatabasePoolName == exchangePfMailboxDto.MailboxDatabasePoolName))
                    throw Refusal(HttpStatusCode.Conflict, "mailbox database pool " + exchangePfMailboxDto.MailboxDatabasePoolName + " already exists");
                // The links point at the pool's id, read from what Add returns, so the pool is
                // added before linking.
                var pool = repository.Add(new ExgMailboxDatabasePools { MailBoxDatabasePoolName = exchangePfMailboxDto.MailboxDatabasePoolName, ServerRoleId = exchangePfMailboxDto.ServerRoleId, UserId = exchangePfMailboxDto.UserId });
                // An unknown database name throws 404 here, and the scope is then left without
                // Complete.
                LinkPool(pool.Id, exchangePfMailboxDto);
                scope.Complete();
            }
            return Ok("mailbox database pool added");
        }

        /// <summary>
        /// The pool is found by id alone, whatever its server role.
        /// </summary>
        public StatusDto DeleteMailboxDatabasePool(ExgUpdateMailboxDatabasePoolDto exchangePfMailboxDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var pool = uow.Repository<ExgMailboxDatabasePools>().Get(exchangePfMailboxDto.MailboxDatabasePoolId) ?? throw Refusal(HttpStatusCode.NotFound, "mailbox database pool not found");
                var links = uow.Repository<ExgMailboxDatabaseToDatabasePool>();
                // Links are removed before the pool they point at; the databases themselves are
                // kept.
                foreach (var link in links.Where(x => x.MailboxDatabasePoolId == pool.Id).ToList())
                    links.Delete(link);
                uow.Repository<ExgMailboxDatabasePools>().Delete(pool);
                scope.Complete();
            }
            return Ok("mailbox database pool deleted");
        }

        public ExgMailBoxesDBPoolsDto GetAllExgMailbaoxesDBPools(int apiUserId, int serverRoleId, int organizationId, string filters, string sorts, int page, int pageSize) =>
            (ExgMailBoxesDBPoolsDto)GetAllExchangeMailboxDatabasePools(new ExgMailboxDatabasePoolSearchDto { ServerRoleId = serverRoleId, OrganizationId = organizationId, Filters = filters, Sorts = sorts, Page = page, PageSize = pageSize });

        public ExgMailBoxesDBPoolsDto GetExgMailbaoxesDBPool(int apiUserId, int serverRoleId, int organizationId, int mailboxDatabasePoolId, string filters, string sorts, int page, int pageSize)
        {
            var pools = (ExgMailBoxesDBPoolsDto)GetAllExchangeMailboxDatabasePools(new ExgMailboxDatabasePoolSearchDto { ServerRoleId = serverRoleId, MailboxDatabasePoolId = mailboxDatabasePoolId, OrganizationId = organizationId });
            // An empty result becomes a 404, unlike the list call, which answers with zero
            // records.
            return pools.TotalRecords > 0 ? pools : throw Refusal(HttpStatusCode.NotFound, "mailbox database pool not found");
        }

        public StatusDto CreateExchngeMbdbPool(int apiUserId, int serverRoleId, ExgAssignMailboxDatabaseToPoolDto input)
        {
            input.ServerRoleId = serverRoleId;
            return AddMailboxDatabasePool(input);
        }

        /// <summary>Renames the pool and puts the named databases of the server role in it, in place of those it held.</summary>
        public StatusDto AssignMailBoxDatabasesToPool(int apiUserId, int serverRoleId, int mailboxDatabasePoolId, ExgAssignMailboxDatabaseToPoolDto input)
        {
            // The route's server role decides which databases the names are looked up in.
            input.ServerRoleId = serverRoleId;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var pool = uow.Repository<ExgMailboxDatabasePools>().Get(mailboxDatabasePoolId) ?? throw Refusal(HttpStatusCode.NotFound, "mailbox database pool not found");
                // A null name keeps the current one.
                pool.MailBoxDatabasePoolName = input.MailboxDatabasePoolName ?? pool.MailBoxDatabasePoolName;
                uow.Repository<ExgMailboxDatabasePools>().Update(pool);
                var links = uow.Repository<ExgMailboxDatabaseToDatabasePool>();
                // Every existing link is dropped and the named databases are linked afresh, so the
                // pool ends up holding exactly the names sent. A null list empties the pool.
                foreach (var link in links.Where(x => x.MailboxDatabasePoolId == pool.Id).ToList())
                    links.Delete(link);
                LinkPool(pool.Id, input);
                scope.Complete();
            }
            return Ok("mailbox database pool updated");
        }

        public StatusDto DeleteExchngeMbdbPool(int apiUserId, int mailboxDatabasePoolId) =>
            DeleteMailboxDatabasePool(new ExgUpdateMailboxDatabasePoolDto { MailboxDatabasePoolId = mailboxDatabasePoolId });

        private static void LinkPool(int poolId, ExgAssignMailboxDatabaseToPoolDto input)
        {
            var uow = new UnitOfWork();
            // Names are looked up within the input's server role, and a name given twice is linked
            // twice.
            foreach (var name in input.MailboxDatabaseNames ?? new List<string>())
            {
                var database = uow.Repository<ExgMailboxDatabase>().FirstOrDefault(x => x.ServerRoleId == input.ServerRoleId && x.MailboxDatabaseName == name)
                    ?? throw Refusal(HttpStatusCode.NotFound, "mailbox database " + name + " not found");
                uow.Repository<ExgMailboxDatabaseToDatabasePool>().Add(new ExgMailboxDatabaseToDatabasePool { MailboxDatabasePoolId = poolId, MailboxDatabaseId = database.Id });
            }
        }

        #endregion

        #region Public-folder mailboxes

        public ExchangePfMailboxesDto GetAllExchangePfMailboxes(ExchangePfMailboxSearchDto exchangePfMailboxSearchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Every row of the table is listed, with no filter or paging.
                var rows = new UnitOfWork().Repository<ExchangePfMailbox>().ToList();
                scope.Complete();
                return new ExchangePfMailboxesDto
                {
                    ExchangePfMailboxes = rows.Select(x => new ExchangePfMailboxDto { Id = x.Id, Name = x.Name, OrganizationId = x.OrganizationId }).ToList(),
                    TotalRecords = rows.Count,
                    Success = true,
                    Code = ((int)HttpStatusCode.OK).ToString()
                };
            }
        }

        public StatusDto AddExchangePfMailbox(ExchangePfMailboxDto exchangePfMailboxDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<ExchangePfMailbox>();
                // Names are unique across all organizations, and a duplicate answers 409.
                if (repository.Any(x => x.Name == exchangePfMailboxDto.Name))
                    throw Refusal(HttpStatusCode.Conflict, "public folder mailbox " + exchangePfMailboxDto.Name + " already exists");
                repository.Add(new ExchangePfMailbox { Name = exchangePfMailboxDto.Name, OrganizationId = exchangePfMailboxDto.OrganizationId });
                scope.Complete();
            }
            return Ok("public folder mailbox added");
        }

        /// <summary>
        /// An update only moves the mailbox to another organization, through the same path as an
        /// assignment.
        /// </summary>
        public StatusDto UpdateExchangePfMailbox(UpdateExchangePfMailboxDto exchangePfMailboxDto) =>
            AssignExchangePfMailbox2User(new AssignExchangePfMailboxDto { Name = exchangePfMailboxDto.Name, OrganizationId = exchangePfMailboxDto.OrganizationId });

        public StatusDto DeleteExchangePfMailbox(ExchangePfMailboxDto exchangePfMailboxDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<ExchangePfMailbox>();
                // The lookup is by exact name, and an unknown name answers 404.
                var row = repository.FirstOrDefault(x => x.Name == exchangePfMailboxDto.Name) ?? throw Refusal(HttpStatusCode.NotFound, "public folder mailbox not found");
                repository.Delete(row);
                scope.Complete();
            }
            return Ok("public folder mailbox deleted");
        }

        /// <summary>Gives the public-folder mailbox to the organization.</summary>
        public StatusDto AssignExchangePfMailbox2User(AssignExchangePfMailboxDto exchangePfMailboxDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<ExchangePfMailbox>();
                var row = repository.FirstOrDefault(x => x.Name == exchangePfMailboxDto.Name) ?? throw Refusal(HttpStatusCode.NotFound, "public folder mailbox not found");
                // A mailbox belongs to one organization at a time, and assigning replaces the
                // previous one.
                row.OrganizationId = exchangePfMailboxDto.OrganizationId;
                repository.Update(row);
                scope.Complete();
            }
            return Ok("public folder mailbox assigned");
        }

        public ExchangePfMailboxesDto GetAllExgPublicMailbaoxes(int apiUserId, int serverRoleId, int userId) =>
            GetAllExchangePfMailboxes(new ExchangePfMailboxSearchDto { ServerRoleId = serverRoleId, UserId = userId });

        public StatusDto CreatePublicMailBox(int apiUserId, int serverRoleId, ExchangePfMailboxDto input) => AddExchangePfMailbox(input);

        public StatusDto UpdatePublicMailBox(int apiUserId, int serverRoleId, UpdateExchangePfMailboxDto input) => UpdateExchangePfMailbox(input);

        public StatusDto DeletePublicMailBox(int apiUserId, int serverRoleId, string pfMailboxName) => DeleteExchangePfMailbox(new ExchangePfMailboxDto { Name = pfMailboxName });

        /// <summary>
        /// Permissions are recorded only as the organization the mailbox is given to.
        /// </summary>
        public StatusDto PublicMailboxPermissions(int apiUserId, int serverRoleId, AssignPfMailBoxUsers input) =>
            AssignExchangePfMailbox2User(new AssignExchangePfMailboxDto { Name = input.Name, OrganizationId = input.OrganizationId });

        #endregion

        #region ActiveSync policies

        public ActiveSyncPoliciesDto GetAllActiveSyncPolicies(PolicySearchDto searchDto)
        {
            // Policies come from the server on every call; none are stored in the database.
            var policies = Exchange(ServerOf(searchDto.ServerRoleId)).GetAllActiveSyncPoliciesSettings(new ExchangeSettingsPDto()).Policies;
            var list = policies.Select(x => ToDto(x, searchDto.ServerRoleId)).ToList();
            // Paging works as for mailbox databases, but the answer carries no total count.
            if (searchDto.PageSize > 0)
                list = list.Skip(Math.Max(searchDto.Page - 1, 0) * searchDto.PageSize).Take(searchDto.PageSize).ToList();
            return new ActiveSyncPoliciesDto { ActiveSyncPolicies = list, Success = true, Code = ((int)HttpStatusCode.OK).ToString() };
        }

        public ActiveSyncPolicyDto GetActiveSyncPolicy(DefaultExchangePolicyDto exchangeDto)
        {
            // Names are matched ignoring case, and a name the server does not report answers 404.
            var policy = Exchange(ServerOf(exchangeDto.ServerRoleId)).GetAllActiveSyncPoliciesSettings(new ExchangeSettingsPDto()).Policies
                .FirstOrDefault(x => string.Equals(x.Name, exchangeDto.Name, StringComparison.OrdinalIgnoreCase))
                ?? throw Refusal(HttpStatusCode.NotFound, "ActiveSync policy " + exchangeDto.Name + " not found");
            return ToDto(policy, exchangeDto.ServerRoleId);
        }

        /// <summary>The policy's settings; the status members are the answer's own.</summary>
        private static ActiveSyncPolicyDto ToDto(ActiveSyncPolicyPDto x, int serverRoleId) => new ActiveSyncPolicyDto
        {
            Name = x.Name,
            IsDefault = x.IsDefault,
            DevicePolicyRefreshInterval = x.DevicePolicyRefreshInterval,
            AllowNonProvisionableDevices = x.AllowNonProvisionableDevices,
            DevicePasswordEnabled = x.DevicePasswordEnabled,
            AlphanumericDevicePasswordRequired = x.AlphanumericDevicePasswordRequired,
            MaxInactivityTimeDeviceLock = x.MaxInactivityTimeDeviceLock,
            MinDevicePasswordLength = x.MinDevicePasswordLength,
            PasswordRecoveryEnabled = x.PasswordRecoveryEnabled,
            RequireDeviceEncryption = x.RequireDeviceEncryption,
            AttachmentsEnabled = x.AttachmentsEnabled,
            AllowSimpleDevicePassword = x.AllowSimpleDevicePassword,
            DevicePasswordExpiration = x.DevicePasswordExpiration,
            DevicePasswordHistory = x.DevicePasswordHistory,
            ServerRoleId = serverRoleId,
            Success = true,
            Code = ((int)HttpStatusCode.OK).ToString()
        };

        public StatusDto AddActiveSyncPolicy(ActiveSyncPolicyDto exchangeDto)
        {
            // A refusal to create is reported as 409, a refusal to update or to set the default as
            // 404, and a refusal to delete as 400.
            Check(Exchange(ServerOf(exchangeDto.ServerRoleId)).CreateActiveSyncPolicy(new ExchangePolicySettingPDto { PolicyName = exchangeDto.Name }, Mapper.Map<ActiveSyncPolicyPDto>(exchangeDto)), HttpStatusCode.Conflict);
            return Ok("ActiveSync policy added");
        }

        public StatusDto UpdateActiveSyncPolicy(ActiveSyncPolicyDto exchangeDto)
        {
            Check(Exchange(ServerOf(exchangeDto.ServerRoleId)).UpdateActiveSyncPolicySettings(new ExchangePolicySettingPDto { PolicyName = exchangeDto.Name }, Mapper.Map<ActiveSyncPolicyPDto>(exchangeDto)), HttpStatusCode.NotFound);
            return Ok("ActiveSync policy updated");
        }

        public StatusDto SetActiveSyncPolicyAsDefault(DefaultExchangePolicyDto exchangeDto)
        {
            // Which policy was the default before is left to the server; nothing is recorded here.
            Check(Exchange(ServerOf(exchangeDto.ServerRoleId)).MakeActiveSyncPolicyAsDefault(new ExchangePolicySettingPDto { PolicyName = exchangeDto.Name }), HttpStatusCode.NotFound);
            return Ok("ActiveSync policy set as default");
        }

        public StatusDto DeleteActiveSyncPolicy(DefaultExchangePolicyDto exchangeDto)
        {
            Check(Exchange(ServerOf(exchangeDto.ServerRoleId)).DeleteActiveSyncPolicy(new ExchangePolicySettingPDto { PolicyName = exchangeDto.Name }), HttpStatusCode.BadRequest);
            return Ok("ActiveSync policy deleted");
        }

        public ActiveSyncPoliciesDto GetAllPolicies(int apiUserId, int serverRoleId, string filters, string sorts, int page, int pageSize) =>
            GetAllActiveSyncPolicies(new PolicySearchDto { ServerRoleId = serverRoleId, Filters = filters, Sorts = sorts, Page = page, PageSize = pageSize });

        public StatusDto CreateActiveSyncPolicy(int apiUserId, int serverRoleId, ActiveSyncPolicyDto input)
        {
            input.ServerRoleId = serverRoleId;
            return AddActiveSyncPolicy(input);
        }

        public StatusDto UpdateActiveSyncPolicy(int apiUserId, int serverRoleId, ActiveSyncPolicyDto input)
        {
            input.ServerRoleId = serverRoleId;
            return UpdateActiveSyncPolicy(input);
        }

        public StatusDto SetActiveSyncPolicyAsDefault(int apiUserId, int serverRoleId, DefaultExchangePolicyDto input)
        {
            input.ServerRoleId = serverRoleId;
            return SetActiveSyncPolicyAsDefault(input);
        }

        public StatusDto DeleteActiveSyncPolicy(int apiUserId, int serverRoleId, string policyName) =>
            DeleteActiveSyncPolicy(new DefaultExchangePolicyDto { ServerRoleId = serverRoleId, Name = policyName });

        public ActiveSyncPolicyDto GetActiveSyncPolicy(int apiUserId, int serverRoleId, string policyName) =>
            GetActiveSyncPolicy(new DefaultExchangePolicyDto { ServerRoleId = serverRoleId, Name = policyName });

        #endregion

        #region Outlook Anywhere and OWA mailbox policies

        public OutlookAnywhrListDto GetOutlookAnywhereServers(OutlookAnywhrDto outlookAnywhrDto)
        {
            var servers = Exchange(ServerOf(outlookAnywhrDto.ServerRoleId)).GetOutlookAnywhereServers(new OutlookAnywhrPDto { CasServer = outlookAnywhrDto.CasServer });
            // A null answer gives an empty list, and each entry carries the server role it was
            // asked for.
            return new OutlookAnywhrListDto
            {
                Servers = (servers?.Servers ?? new List<OutlookAnywhrPDto>()).Select(x => new OutlookAnywhrDto { CasServer = x.CasServer, HostName = x.HostName, Enabled = x.Enabled, ServerRoleId = outlookAnywhrDto.ServerRoleId }).ToList(),
                Success = true,
                Code = ((int)HttpStatusCode.OK).ToString()
            };
        }

        public StatusDto UpdateOutlookAnywhere(OutlookAnywhrDto outlookAnywhrDto)
        {
            // A refusal answers 400.
            Check(Exchange(ServerOf(outlookAnywhrDto.ServerRoleId)).UpdateOutlookAnywhere(new OutlookAnywhrPDto { CasServer = outlookAnywhrDto.CasServer, HostName = outlookAnywhrDto.HostName, Enabled = outlookAnywhrDto.Enabled }), HttpStatusCode.BadRequest);
            return Ok("Outlook Anywhere updated");
        }

        public OutlookAnywhrListDto GetAllOutlookAnywhareServers(int apiUserId, int serverRoleId, string casServer) =>
            GetOutlookAnywhereServers(new OutlookAnywhrDto { ServerRoleId = serverRoleId, CasServer = casServer });

        public StatusDto UpdateOutlookAnywhare(int apiUserId, int serverRoleId, OutlookAnywhrDto input)
        {
            input.ServerRoleId = serverRoleId;
            return UpdateOutlookAnywhere(input);
        }

        public OWAMailboxPolicyListDto GetOWAMailboxPolicies(int serverRoleId)
        {
            var policies = Exchange(ServerOf(serverRoleId)).GetAllOWAMailboxPolicies(new ExchangeSettingsPDto()).Policies;
            // Each policy's name is shown as its DisplayName; only the name and the default flag
            // are returned.
            return new OwaMailboxPolicyDto
            {
                OWAPolicies = policies.Select(x => new OWAMailboxPolicyDto { DisplayName = x.Name, IsDefault = x.IsDefault }).ToList(),
                Success = true,
                Code = ((int)HttpStatusCode.OK).ToString()
            };
        }

        /// <summary>
        /// The cast recovers the concrete type built above.
        /// </summary>
        public OwaMailboxPolicyDto GetAllOwaMailPolicies(int apiUserId, int serverRoleId) => (OwaMailboxPolicyDto)GetOWAMailboxPolicies(serverRoleId);

        #endregion

        #region User policies

        public UserPolicyListDto GetUserPolicies(int userId, int serverRoleId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Assignments are read from the table only, matched by user and server role
                // together.
                var rows = new UnitOfWork().Repository<ExchangeUserPolicy>().Where(x => x.UserId == userId && x.ServerRoleId == serverRoleId).ToList();
                scope.Complete();
                return new UserPolicyListDto
                {
                    UserId = userId,
                    UserPoliciesList = rows.Select(x => new UserPolicyDto { ExchangeUserPolicyId = x.ExchangeUserPolicyId, UserId = x.UserId, PolicyName = x.PolicyName, PolicyType = x.PolicyType, ServerRoleId = x.ServerRoleId }).ToList(),
                    Success = true,
                    Code = ((int)HttpStatusCode.OK).ToString()
                };
            }
        }

        /// <summary>The user's policies of the given type on the server role become those of the lists handed in.</summary>
        public UserPolicyListDto AssignUserPolicies(UserPoliciesDto policiesList)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<ExchangeUserPolicy>();
                // A null PolicyType clears every type of the user's assignments on the role; a
                // given type clears only that type.
                foreach (var row in repository.Where(x => x.UserId == policiesList.UserId && x.ServerRoleId == policiesList.ServerRoleId
                    && (policiesList.PolicyType == null || x.PolicyType == policiesList.PolicyType)).ToList())
                    repository.Delete(row);
                // Only entries flagged IsAssigned are stored: OWA ones by DisplayName and
                // ActiveSync ones by Name, each tagged with its type.
                var names = (policiesList.AllOwaPolicies?.OWAPolicies ?? new List<OWAMailboxPolicyDto>()).Where(x => x.IsAssigned).Select(x => new { Name = x.DisplayName, Type = "OWA" })
                    .Concat((policiesList.AllAsyncPolicies?.ActiveSyncPolicies ?? new List<ActiveSyncPolicyDto>()).Where(x => x.IsAssigned).Select(x => new { x.Name, Type = "ActiveSync" }));
                foreach (var policy in names)
                    repository.Add(new ExchangeUserPolicy { UserId = policiesList.UserId, ServerRoleId = policiesList.ServerRoleId, PolicyName = policy.Name, PolicyType = policy.Type });
                scope.Complete();
            }
            // The answer is reread after the scope, so it shows what was stored.
            return GetUserPolicies(policiesList.UserId, policiesList.ServerRoleId);
        }

        #endregion

        #region Organizations' Exchange settings

        public OrganizationsSyncDto GetAllExchangeOrganizations(OrganizationSyncSearchDto orgSearch)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Every organization is listed in id order, and only the search's page fields are
                // applied.
                var rows = new UnitOfWork().Repository<Organization>().OrderBy(x => x.Id).ToList();
                scope.Complete();
                var list = rows.Select(ToSyncDto).ToList();
                if (orgSearch.PageSize > 0)
                    list = list.Skip(Math.Max(orgSearch.Page - 1, 0) * orgSearch.PageSize).Take(orgSearch.PageSize).ToList();
                // TotalRecords counts all organizations, not just the page.
                return new OrganizationsSyncDto { Organizations = list, TotalRecords = rows.Count, Success = true, Code = ((int)HttpStatusCode.OK).ToString() };
            }
        }

        public OrganizationSyncDto GetOrganizationDetails(int organizationId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // An unknown id answers 404.
                var row = new UnitOfWork().Repository<Organization>().Get(organizationId) ?? throw Refusal(HttpStatusCode.NotFound, "organization not found");
                scope.Complete();
                return ToSyncDto(row);
            }
        }

        public StatusDto UpdateOrganizationSyncStatus(ExgUpdateOrganizationADSyncDto inputDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<Organization>();
                var row = repository.Get(inputDto.OrganizationId) ?? throw Refusal(HttpStatusCode.NotFound, "organization not found");
                // A null database name keeps the current one, but both sync flags are always
                // overwritten with the values sent.
                row.MailboxDatabaseName = inputDto.MailboxDatabaseName ?? row.MailboxDatabaseName;
                row.IsADSync = inputDto.IsADSync;
                row.IsResourceSync = inputDto.IsResourceSync;
                repository.Update(row);
                scope.Complete();
            }
            return Ok("organization settings updated");
        }

        /// <summary>The organization's mailbox database becomes the first one of its server role assigned to its owner.</summary>
        public OrganizationSyncDto UpdateOrgMailboxDatabaseName(OrganizationSearchDto dto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var org = uow.Repository<Organization>().Get(dto.OrganizationId) ?? throw Refusal(HttpStatusCode.NotFound, "organization not found");
                // Of the role's databases assigned to the owner, the one with the lowest id is
                // taken. When there are none, the call answers 404 and the organization is left
                // unchanged.
                var database = uow.Repository<ExgMailboxDatabase>().Where(x => x.ServerRoleId == org.ServerRoleId && x.UserId == org.OwnerId).OrderBy(x => x.Id).FirstOrDefault()
                    ?? throw Refusal(HttpStatusCode.NotFound, "no mailbox database of the organization's server role is assigned to its owner");
                org.MailboxDatabaseName = database.MailboxDatabaseName;
                uow.Repository<Organization>().Update(org);
                scope.Complete();
                // The answer is built from the updated row inside the scope.
                return ToSyncDto(org);
            }
        }

        private static OrganizationSyncDto ToSyncDto(Organization x) => new OrganizationSyncDto
        {
            OrganizationId = x.Id,
            OrganizationName = x.DisplayName,
            MailboxDatabaseName = x.MailboxDatabaseName,
            IsADSync = x.IsADSync,
            IsResourceSync = x.IsResourceSync,
            Success = true,
            Code = ((int)HttpStatusCode.OK).ToString()
        };

        #endregion

        #region Server role and status helpers

        /// <summary>The server that holds the server role (a ServerRoleSetting row of that role).</summary>
        internal static Server ServerOf(int serverRoleId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // When several servers hold the role, the first row FirstOrDefault returns is
                // used. No row, or a server id with no Server row, answers 404.
                var role = uow.Repository<ServerRoleSetting>().FirstOrDefault(x => x.ServerRoleId == serverRoleId) ?? throw Refusal(HttpStatusCode.NotFound, "no server holds the server role");
                var server = uow.Repository<Server>().Get(role.ServerId) ?? throw Refusal(HttpStatusCode.NotFound, "server not found");
                scope.Complete();
                return server;
            }
        }

        /// <summary>
        /// Each call builds a new endpoint for the server's address.
        /// </summary>
        private IExchangeServerEndpoint Exchange(Server server) => (Endpoints ?? new EndpointsTransaction()).GetExchangeServerEndpoint(server.Ip);

        /// <summary>A refusal of the Exchange server answers with the status given and the server's errors.</summary>
        internal static void Check(StatusPDto status, HttpStatusCode refusal)
        {
            // A null status means the server gave no answer. Otherwise the server's errors become
            // the message, joined with "; ", so two errors read "e1; e2".
            if (status == null || !status.IsSucceed)
                throw Refusal(refusal, status == null ? "the Exchange server did not answer" : string.Join("; ", status.Errors ?? new List<string>()));
        }

        #region A mailbox user's settings

        /// <summary>
        /// A fresh transaction is made on every access, sharing this one's logger and endpoints, so
        /// nothing is cached between calls.
        /// </summary>
        private ExgMailboxTransaction Mailboxes => new ExgMailboxTransaction(_logger, nameof(ExgMailboxTransaction)) { Endpoints = Endpoints };

        /// <summary>
        /// The photo transaction is given its own mailbox transaction to work with.
        /// </summary>
        private ExchangeUserPhotoTransaction Photos => new ExchangeUserPhotoTransaction(_logger, nameof(ExchangeUserPhotoTransaction)) { Endpoints = Endpoints, ExgMailboxTransaction = Mailboxes };

        /// <summary>The mailbox of the organization whose identity on the server is resourceId.</summary>
        private ExgMailboxDto MailboxOf(int organizationId, string resourceId) =>
            Mailboxes.GetAllExgMailboxes(new ExgMailboxSearchDto { OrganizationId = organizationId }).Mailboxes.FirstOrDefault(x => x.ResourceId == resourceId)
            ?? throw Refusal(HttpStatusCode.NotFound, "mailbox not found");

        /// <summary>
        /// Only the new password and the logon flags are passed on, together with the mailbox and
        /// resource ids.
        /// </summary>
        public StatusDto ChangeUserMailboxPassword(ExchangeUserPasswordChangeDto input, int apiUserId, Commands.Infrastructure.ExgConfigurationOpContext context) =>
            Mailboxes.ChangeUserMailboxPassword(new UserMailboxPasswordDto { MailboxId = input.MailboxId, Password = input.NewPassword, ResourceId = input.ResourceId, MustChangePasswordOnNextLogon = input.MustChangePasswordOnNextLogon, DisablePasswordResetPolicy = input.DisablePasswordResetPolicy });

        /// <summary>
        /// The check runs synchronously, so the returned task has already completed.
        /// </summary>
        public System.Threading.Tasks.Task<ExchangeBulkUserListDto> CheckBulkMailboxFeasibility(ExchangeRecipientListDto input, Commands.Infrastructure.ExchangeProvisioningContext context) =>
            System.Threading.Tasks.Task.FromResult(Mailboxes.CheckBulkMailboxFeasibility(input));

        /// <summary>Sets the photo (Image, Base64) of the user's mailbox on its server.</summary>
        public System.Threading.Tasks.Task<ExchangeMailboxUserPhotoDto> SetUserPhoto(UserPhotoDto input, Commands.Infrastructure.ExchangeProvisioningContext context) =>
            System.Threading.Tasks.Task.FromResult(Photos
                .SetUserPhoto(new ExchangeMailboxUserPhotoDto { MailboxId = MailboxOf(context.OrganizationId, input.UserResourceGuid).Id, PictuureBytes = Convert.FromBase64String(input.Image ?? "") }));

        /// <summary>Removes the user's photo; the photo group's entry of a user (GroupName) is not kept here, so there is none to remove.</summary>
        public System.Threading.Tasks.Task<StatusDto> RemoveUserPhoto(UserPhotoDetailDto input, Commands.Infrastructure.ExchangeProvisioningContext context)
        {
            // With a GroupName set, the call answers success without touching any mailbox.
            if (!string.IsNullOrEmpty(input.GroupName))
                return System.Threading.Tasks.Task.FromResult(Ok("no photo group entry is kept"));
            var mailbox = MailboxOf(context.OrganizationId, input.UserResourceGuid);
            // A null answer from the photo transaction is read as a mailbox without a photo and
            // answers 404.
            return System.Threading.Tasks.Task.FromResult(Photos.RemoveUserPhoto(mailbox.Id, mailbox.ServerRoleId) ?? throw Refusal(HttpStatusCode.NotFound, "the mailbox has no photo"));
        }

        /// <summary>
        /// Unlike the photo calls, the organization is taken from the context's provisioning
        /// context.
        /// </summary>
        public StatusDto UpdateAccountExpiryDate(ExchangeMailboxDetailsDto input, Commands.Infrastructure.ExgConfigurationOpContext context) =>
            Mailboxes.UpdateAccountExpiryDate(new ExchangeUpdateAccountExpiryDateDto { MailboxId = MailboxOf(context.EProvisioningContext.OrganizationId, input.ResourceId).Id, AccountExpiryDate = input.AccountExpiryDate, IsAccntExpirySet = input.IsAccntExpirySet });

        #endregion

        /// <summary>
        /// The body is a failed StatusDto in JSON with the numeric code as text, so callers see the
        /// same shape as a success.
        /// </summary>
        internal static HttpResponseException Refusal(HttpStatusCode code, string message) =>
            new HttpResponseException(new HttpResponseMessage(code)
            {
                Content = new ObjectContent<StatusDto>(new StatusDto { Code = ((int)code).ToString(), Success = false, Message = message }, new JsonMediaTypeFormatter())
            });

        /// <summary>
        /// Success statuses carry 200 as text, matching the shape of Refusal.
        /// </summary>
        private static StatusDto Ok(string message) => new StatusDto { Code = ((int)HttpStatusCode.OK).ToString(), Success = true, Message = message };

        #endregion

        #region An organization's Exchange server as the mail-contact routes ask about it

        /// <summary>An organization on an Exchange server of the panel (a server role), not in a cloud.</summary>
        public bool IsOrgOnPremises(int? organizationId) =>
            organizationId != null && new UnitOfWork().Repository<Organization>().Any(x => x.Id == organizationId && x.ServerRoleId > 0);

        /// <summary>The address of the organization's Exchange server; empty when none holds its role.</summary>
        public string GetExchangeServerCredDetails(int? organizationId, string columns)
        {
            // A null id matches no organization, so the answer is empty.
            var organization = new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.Id == organizationId);
            // An empty string, never null, signals that no server holds the role; the plan checks
            // below compare against it.
            return organization == null ? "" : OrganizationDirectory.ServerIp(organization.ServerRoleId) ?? "";
        }

        /// <summary>The panel's Exchange servers are reached with credentials that do not expire.</summary>
        public bool CheckMaxPasswordExpireTime(int? organizationId) => true;

        /// <summary>No organization of the panel is moved to Microsoft 365 (0).</summary>
        public int CheckXOnboardBasedOnOrg(int? organizationId) => 0;

        /// <summary>A mailbox can be made for the organization when an Exchange server holds its role.</summary>
        public Models.CheckMailboxPlan CheckProvisionedM365Dedicateplan(int? organizationId) =>
            new Models.CheckMailboxPlan { PlanAvailable = GetExchangeServerCredDetails(organizationId, null) == "" ? 0 : 1 };

        /// <summary>
        /// The shared plan is answered exactly as the dedicated one.
        /// </summary>
        public Models.CheckMailboxPlan CheckProvisionedM365SharedPlan(int? organizationId) => CheckProvisionedM365Dedicateplan(organizationId);

        /// <summary>The panel's organizations have no cloud directory their users could be turned on or off in.</summary>
        public bool EnableUserOnBoardClient(int? organizationId, string userPrincipalName) => false;

        /// <summary>
        /// Always false, like enabling.
        /// </summary>
        public bool DisableUserOnBoardClient(int? organizationId, string userPrincipalName) => false;

        #endregion
    }
}
