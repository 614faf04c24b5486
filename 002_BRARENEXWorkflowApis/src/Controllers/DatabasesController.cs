/*
 * Serves HTTP endpoints under the "databases" prefix that list, create, read, update, delete, back
 * up, shrink, restore and test connectivity of databases, manage database users and their
 * assignments, and list or add instance assignments for panel users. Every action hands its work
 * to the injected IDatabasesTransaction and wraps the result with the base controller's response
 * helpers. Each action that takes a databaseId or databaseUserId first loads that record, answers
 * not found when the lookup is null, and answers forbidden when the caller is not host and is not
 * the record's OwnerId. Only after those checks does it copy route values and the caller's id into
 * the input and call the transaction. On the database and database-user list and create paths, a
 * non-host caller's id overwrites OwnerId, replacing any value the client sent.
 */
using System.Net.Http;
using System.Web.Http;

using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Databases;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every route template below is appended to this prefix. The min(1) constraints on ids mean a
    /// request with an id of zero or less matches none of these routes and never reaches an action.
    /// </summary>
    [RoutePrefix("databases")]
    [ValidateRights]
    public class DatabasesController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;

        /// <summary>
        /// The actions below call only this collaborator; each response body comes from one of its
        /// methods or from a base-class helper.
        /// </summary>
        private readonly IDatabasesTransaction _databaseTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IWebsitesTransaction _websitesTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IProviderTransaction _providerTransaction;
        private readonly ICustomerSettingTransaction _customerSettingTransaction;

        /// <summary>
        /// Takes every collaborator by interface so the container can supply them, and stores each
        /// one as given, with no null check.
        /// </summary>
        public DatabasesController(IDatabasesTransaction databaseTransaction, IUserPermissionsTransaction userPermTransaction
            , IUserTransaction userTransaction, IWebsitesTransaction websitesTransaction
            , IEmailHelperTransaction emailHelperTransaction, IServersTransaction serversTransaction
            , IProviderTransaction providerTransaction, ICustomerSettingTransaction customerSettingTransaction)
        {
            _databaseTransaction = databaseTransaction;
            _userPermTransaction = userPermTransaction;
            _userTransaction = userTransaction;
            _websitesTransaction = websitesTransaction;
            _emailHelperTransaction = emailHelperTransaction;
            _serversTransaction = serversTransaction;
            _providerTransaction = providerTransaction;
            _customerSettingTransaction = customerSettingTransaction;
        }

        // GET api/databases?Name=DBName&Type=MYSQL&UserId=1
        [HttpGet]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage ListAllDatabases([FromUri] DatabaseSearchDto searchDto)
        {
            // A query string with no matching parameters can bind a null model, so an empty search
            // is substituted before OwnerId is written.
            searchDto = searchDto ?? new DatabaseSearchDto();
            // For a non-host caller the OwnerId filter is forced to the caller. If user 3 sends
            // OwnerId=7, the search runs with 3. A host keeps whatever filter it sent, including
            // none.
            if (!IsHost) searchDto.OwnerId = ApiUserId;
            return CreateResponseMessage(_databaseTransaction.ListAllDatabases(searchDto));
        }

        // To fetch database user's assigned databases
        // GET api/databases/users/{databaseUserId:int}/assigned-databases
        [HttpGet]
        [Route("users/{databaseUserId:int:min(1)}/assigned-databases")]
        public HttpResponseMessage GetUsersAssignedDatabase(int databaseUserId)
        {
            // The database user is loaded first only to check ownership, because the assignment
            // query below carries no owner filter of its own.
            var user = _databaseTransaction.GetDatabaseUserDetails(databaseUserId);
            if (user == null) return SendNotFoundResponse("database user not found");
            if (!IsHost && user.OwnerId != ApiUserId) return ReplyForbidden();
            // A fresh search object carries just the route id, so no other client filter reaches
            // this query.
            return CreateResponseMessage(_databaseTransaction.GetAssignedDatabaseUsers(new DatabaseSearchDto { DatabaseUserId = databaseUserId }));
        }

        // post a database
        // Post api/databases
        [HttpPost]
        [Route("")]
        [Audit("Databases", "AddDatabase", "", "input.DatabaseName")]
        [ValidateModel]
        public HttpResponseMessage AddDatabase(DatabaseDto input)
        {
            // The caller id is stamped for every caller. OwnerId is forced only for non-hosts, so
            // a host can create a database on behalf of the OwnerId sent in the body.
            input.ApiUserId = ApiUserId;
            if (!IsHost) input.OwnerId = ApiUserId;
            return CreateResponseMessage(_databaseTransaction.AddDatabase(input));
        }

        // get database by id
        // GET api/databases/{databaseId}
        [HttpGet]
        [Route("{databaseId:int:min(1)}")]
        public HttpResponseMessage GetDatabaseDetail(int databaseId)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            // The null check runs before the owner check, so an id that does not exist answers not
            // found, whoever asks.
            return !IsHost && database.OwnerId != ApiUserId ? ReplyForbidden() : CreateResponseMessage(database);
        }

        // put a database
        // PUT api/databases/{databaseId}
        [HttpPut]
        [Route("{databaseId:int:min(1)}")]
        [ValidateModel]
        [Audit("Database", "UpdateDatabase", "input.DatabaseId", "")]
        public HttpResponseMessage UpdateDatabase(int databaseId, UpdateDatabaseDto input)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            if (!IsHost && database.OwnerId != ApiUserId) return ReplyForbidden();
            // The route id overwrites any DatabaseId in the body, so a body naming another
            // database cannot redirect the update.
            input.DatabaseId = databaseId;
            input.ApiUserId = ApiUserId;
            // The loaded record is passed alongside the input, so the transaction gets both the
            // requested values and the stored ones.
            return CreateResponseMessage(_databaseTransaction.UpdateDatabase(input, database));
        }

        // delete a database
        // DELETE api/databases/{databaseId}
        [HttpDelete]
        [Route("{databaseId:int:min(1)}")]
        [Audit("Database", "DeleteDatabase", "databaseId", "")]
        public HttpResponseMessage DeleteDatabase(int databaseId)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            if (!IsHost && database.OwnerId != ApiUserId) return ReplyForbidden();
            // The transaction receives the loaded record rather than the bare id, together with
            // the caller id.
            return CreateResponseMessage(_databaseTransaction.DeleteDatabase(ApiUserId, database));
        }

        //To assign users to database
        /// <summary>
        /// This will be use for assigning users to database
        /// </summary>
        /// <param name="databaseId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPut]
        [Audit("Database", "AssignUserstoDatabase", "input.DatabaseId", "")]
        [Route("{databaseId:int:min(1)}/assign")]
        [ValidateModel]
        public HttpResponseMessage AssignUserstoDatabase(int databaseId, AssignUserstoDatabaseDto input)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            if (!IsHost && database.OwnerId != ApiUserId) return ReplyForbidden();
            // The route id replaces any DatabaseId in the body before the assignment runs, and the
            // caller id is stamped for the transaction.
            input.DatabaseId = databaseId;
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(_databaseTransaction.AssignUsersToDatabase(input));
        }

        /// <summary>
        /// This will Test database connecctivity
        /// </summary>
        /// <param name="databaseId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateModel]
        [Audit("Databases" ,"TestDatabaseConnectivity", "databaseId", "")]
        [Route("{databaseId:int:min(1)}/connectivity")]
        public HttpResponseMessage TestDatabaseConnectivity(int databaseId
            , DatabaseConnectivityDto input)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            if (!IsHost && database.OwnerId != ApiUserId) return ReplyForbidden();
            // Server and name always come from the stored record, replacing client values, so the
            // test can only target this database.
            input.ServerId = database.ServerId;
            input.DatabaseName = database.DatabaseName;
            // The provider falls back to the stored one only when the client sent null. A null
            // input uses database.Provider, while an explicit provider from the client is kept.
            input.Provider = input.Provider ?? database.Provider;
            return CreateResponseMessage(_databaseTransaction.CheckConnectivity(input));
        }

        /// <summary>
        /// This will return list of system database
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [HttpGet]
        [ValidateModel]
        [Route("system")]
        public HttpResponseMessage ListSystemDatabases([FromUri] ImportDatabaseSearchDto searchDto)
        {
            // Unlike the other list actions, no OwnerId is applied here. The search reaches the
            // transaction as sent, or empty when none was bound.
            return CreateResponseMessage(_databaseTransaction.ListSystemDatabases(searchDto ?? new ImportDatabaseSearchDto()));
        }

        /// <summary>
        /// This will import system database
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("import")]
        [HttpPost]
        [Audit("Databases", "ImportDatabase", "", "input.DatabaseName")]
        [ValidateModel]
        public HttpResponseMessage ImportDatabase(ImportDatabaseDto input)
        {
            input.ApiUserId = ApiUserId;
            // OwnerId is forced to the caller when the caller is not host or when CreateForMe is
            // set. A host with CreateForMe false keeps the OwnerId it sent. A host with
            // CreateForMe true, and every non-host, gets its own id.
            if (!IsHost || input.CreateForMe) input.OwnerId = ApiUserId;
            return CreateResponseMessage(_databaseTransaction.ImportDatabase(input));
        }

        /// <summary>
        /// This will be use to get database users list
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [HttpGet]
        [ValidateModel]
        [Route("users")]
        public HttpResponseMessage ListAllDatabaseUsers([FromUri] DatabaseUserSearchDto searchDto)
        {
            searchDto = searchDto ?? new DatabaseUserSearchDto();
            // This applies the same owner scoping as ListAllDatabases. A non-host's OwnerId is
            // replaced with the caller id.
            if (!IsHost) searchDto.OwnerId = ApiUserId;
            return CreateResponseMessage(_databaseTransaction.ListAllDatabaseUsers(searchDto));
        }

        /// <summary>
        /// This will be used to get list of users assigned to database
        /// </summary>
        /// <param name="databaseId"></param>
        /// <returns></returns>
        [Route("{databaseId:int:min(1)}/users/assigned-users")]
        [HttpGet]
        public HttpResponseMessage GetDatabasesAssignedUser(int databaseId)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            if (!IsHost && database.OwnerId != ApiUserId) return ReplyForbidden();
            // The search carries only the route database id, so the earlier owner check is the
            // only thing that limits which database's users a caller can list.
            return CreateResponseMessage(_databaseTransaction.GetAssignedDatabases(new DatabaseUserSearchDto { DatabaseId = databaseId }));
        }

        /// <summary>
        /// This will insert database user
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("users")]
        [Audit("Databases", "AddDatabase", "", "")]
        [ValidateModel]
        public HttpResponseMessage AddDatabaseUser(DatabaseUserDto input)
        {
            input.ApiUserId = ApiUserId;
            // A non-host always owns the new database user, while a host may set OwnerId in the
            // body.
            if (!IsHost) input.OwnerId = ApiUserId;
            return CreateResponseMessage(_databaseTransaction.AddDatabaseUser(input));
        }

        /// <summary>
        /// This will be used to get database user detail
        /// </summary>
        /// <param name="databaseUserId"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("users/{databaseUserId:int:min(1)}")]
        public HttpResponseMessage GetDatabaseUserDetail(int databaseUserId)
        {
            var user = _databaseTransaction.GetDatabaseUserDetails(databaseUserId);
            if (user == null) return SendNotFoundResponse("database user not found");
            // The owner check is applied only after the null check, matching GetDatabaseDetail.
            return !IsHost && user.OwnerId != ApiUserId ? ReplyForbidden() : CreateResponseMessage(user);
        }

        /// <summary>
        /// This will change user password
        /// </summary>
        /// <param name="databaseUserId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("users/{databaseUserId:int:min(1)}/change-password")]
        [ValidateModel]
        [Audit("Database", "UpdateDatabase", "input.DatabaseId", "")]
        public HttpResponseMessage ChangePassword(int databaseUserId, UpdateDatabaseUserDto input)
        {
            var user = _databaseTransaction.GetDatabaseUserDetails(databaseUserId);
            if (user == null) return SendNotFoundResponse("database user not found");
            if (!IsHost && user.OwnerId != ApiUserId) return ReplyForbidden();
            // Only the password is copied from the input onto the loaded record. That record, not
            // the input, is what UpdateDatabaseUser receives, so its other stored fields are sent
            // back unchanged.
            user.Password = input.Password;
            return CreateResponseMessage(_databaseTransaction.UpdateDatabaseUser(user));
        }

        /// <summary>
        /// This will remove database user
        /// </summary>
        /// <param name="databaseUserId"></param>
        /// <returns></returns>
        [Route("users/{databaseUserId:int:min(1)}")]
        [HttpDelete]
        [Audit("Database", "DeleteDatabase", "databaseUserId", "")]
        public HttpResponseMessage DeleteDatabaseUser(int databaseUserId)
        {
            var user = _databaseTransaction.GetDatabaseUserDetails(databaseUserId);
            if (user == null) return SendNotFoundResponse("database user not found");
            if (!IsHost && user.OwnerId != ApiUserId) return ReplyForbidden();
            // The transaction gets the loaded record and the caller id, not just the route id.
            return CreateResponseMessage(_databaseTransaction.DeleteDatabaseUser(ApiUserId, user));
        }

        /// <summary>
        /// Loads the database user and applies the same not-found and owner checks as the other
        /// user actions. It then hands the caller id and the loaded record to AVGSyncDatabaseUser.
        /// No body is read.
        /// </summary>
        [HttpPut]
        [Route("users/{databaseUserId:int:min(1)}/avg-sync")]
        [Audit("Database", "AVGSyncDatabase", "databaseUserId", "")]
        public HttpResponseMessage AVGSyncDatabaseUser(int databaseUserId)
        {
            var user = _databaseTransaction.GetDatabaseUserDetails(databaseUserId);
            if (user == null) return SendNotFoundResponse("database user not found");
            if (!IsHost && user.OwnerId != ApiUserId) return ReplyForbidden();
            return CreateResponseMessage(_databaseTransaction.AVGSyncDatabaseUser(ApiUserId, user));
        }

        //To assign database to user
        /// <summary>
        /// This will be use for assigning databases to database user
        /// </summary>
        /// <param name="databaseUserId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPut]
        [Audit("Database", "AssignDatabasestoUser", "input.databaseUserId", "")]
        [Route("users/{databaseUserId:int:min(1)}/assign")]
        [ValidateModel]
        public HttpResponseMessage AssignDatabasestoUser(int databaseUserId, AssignDatabasestoUserDto input)
        {
            var user = _databaseTransaction.GetDatabaseUserDetails(databaseUserId);
            if (user == null) return SendNotFoundResponse("database user not found");
            if (!IsHost && user.OwnerId != ApiUserId) return ReplyForbidden();
            // The route id replaces any DatabaseUserId in the body, and the caller id is stamped
            // before the assignment runs.
            input.DatabaseUserId = databaseUserId;
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(_databaseTransaction.AssignDatabasestoUser(input));
        }

        // GET api/databases/users/system?type=MYSQL
        [HttpGet]
        [Route("users/system")]
        [ValidateModel]
        public HttpResponseMessage ListSystemDatabaseUsers([FromUri] ImportDatabaseSearchDto searchDto)
        {
            // This mirrors ListSystemDatabases: an empty search is used when none is bound, and no
            // owner filter is added.
            return CreateResponseMessage(_databaseTransaction.ListSystemDatabaseUsers(searchDto ?? new ImportDatabaseSearchDto()));
        }

        /// <summary>
        /// This will be use for getting database tasks
        /// </summary>
        /// <param name="databaseId"></param>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [ValidateModel]
        [HttpGet]
        [Route("{databaseId:int:min(1)}/action-history")]
        public HttpResponseMessage ListAllDatabaseTasks(int databaseId, [FromUri] DatabaseTaskSearchDto searchDto)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            if (!IsHost && database.OwnerId != ApiUserId) return ReplyForbidden();
            // The ownership check runs before the search is normalised, so a forbidden caller
            // never reaches the task query.
            searchDto = searchDto ?? new DatabaseTaskSearchDto();
            // The route id overwrites any DatabaseId in the query string, so only this database's
            // tasks are listed.
            searchDto.DatabaseId = databaseId;
            return CreateResponseMessage(_databaseTransaction.ListAllDatabaseTasks(searchDto));
        }

        /// <summary>
        /// This will be used for database backups
        /// </summary>
        /// <param name="databaseId"></param>
        /// <returns></returns>
        [Route("{databaseId:int:min(1)}/backup")]
        [HttpPost]
        [Audit("Databases", "BackupDatabase", "databaseId", "")]
        [ValidateModel]
        public HttpResponseMessage BackupDatabase(int databaseId)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            if (!IsHost && database.OwnerId != ApiUserId) return ReplyForbidden();
            // A task row named "Backup" is written first, carrying the database and its server.
            // BackupDatabase then receives only the caller id, so this row is the only place the
            // target database reaches the transaction. The result of AddDatabaseTask is discarded.
            _databaseTransaction.AddDatabaseTask(new DatabaseTaskDto { DatabaseId = databaseId, TaskName = "Backup", SourceServerId = database.ServerId, AddedBy = ApiUserId });
            return CreateResponseMessage(_databaseTransaction.BackupDatabase(ApiUserId));
        }

        /// <summary>
        /// This will be used to shrink database
        /// </summary>
        /// <param name="databaseId"></param>
        /// <returns></returns>
        [HttpPost]
        [Audit("Databases", "ShrinkDatabase", "databaseId", "")]
        [ValidateModel]
        [Route("{databaseId:int:min(1)}/shrink")]
        public HttpResponseMessage ShrinkDatabase(int databaseId)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            if (!IsHost && database.OwnerId != ApiUserId) return ReplyForbidden();
            // Shrink builds a task object with no TaskName and passes it straight to
            // ShrinkDatabase together with the loaded record, instead of writing a task row first
            // as backup and restore do.
            return CreateResponseMessage(_databaseTransaction.ShrinkDatabase(new DatabaseTaskDto { DatabaseId = databaseId, SourceServerId = database.ServerId, AddedBy = ApiUserId }, database));
        }

        /// <summary>
        /// This will be used to restore database
        /// </summary>
        /// <param name="databaseId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [Audit("Databases" ,"RestoreDatabase", "databaseId", "")]
        [Route("{databaseId:int:min(1)}/restore")]
        [ValidateModel]
        public HttpResponseMessage RestoreDatabase(int databaseId, RestoreDatabaseDto input)
        {
            var database = _databaseTransaction.GetDatabaseDetails(databaseId);
            if (database == null) return SendNotFoundResponse("database not found");
            if (!IsHost && database.OwnerId != ApiUserId) return ReplyForbidden();
            // The client's BackupFilePath is stored as the task's DatabaseFilePath, next to the
            // database and its server, before RestoreDatabase is called with only the caller id.
            _databaseTransaction.AddDatabaseTask(new DatabaseTaskDto { DatabaseId = databaseId, TaskName = "Restore", DatabaseFilePath = input.BackupFilePath, SourceServerId = database.ServerId, AddedBy = ApiUserId });
            return CreateResponseMessage(_databaseTransaction.RestoreDatabase(ApiUserId));
        }

        /// <summary>
        /// This will be used to get the instances assigned to an administrator
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("panel-users/{userid:int:min(1)}/assigned-instances")]
        public HttpResponseMessage GetInstanceToUser([FromUri] int userid, [FromUri] InstanceToUserSearchDto searchDto)
        {
            // An empty search is substituted when none is bound, and the route userid overwrites
            // any UserId in the query. A request to panel-users/5 always searches user 5.
            searchDto = searchDto ?? new InstanceToUserSearchDto();
            searchDto.UserId = userid;
            return CreateResponseMessage(_databaseTransaction.GetInstanceToUser(searchDto));
        }

        /// <summary>
        /// Add instance to user
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="instanceToUserDto"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("panel-users/{userid:int:min(1)}/assigned-instances")]
        [ValidateModel]
        [Audit("Database", "AddInstanceToUser", "", "instanceToUserDto.UserName")]
        public HttpResponseMessage AddInstanceToUser(int userid, SqlInstanceToUserDto instanceToUserDto)
        {
            // The route userid overwrites any UserId in the body before the assignment is added,
            // so the route alone decides which panel user receives the instance.
            instanceToUserDto.UserId = userid;
            return CreateResponseMessage(_databaseTransaction.AddInstanceToUser(instanceToUserDto));
        }
    }
}
