using System.Net.Http;
using System.Web.Http;

using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Databases;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// ValidateRights on the class applies to every action below, so any new action is covered by
    /// it without its own attribute.
    /// </summary>
    [RoutePrefix("databases")]
    [ValidateRights]
    public class DatabasesController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;

        private readonly IDatabasesTransaction _databaseTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IWebsitesTransaction _websitesTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IProviderTransaction _providerTransaction;
        private readonly ICustomerSettingTransaction _customerSettingTransaction;

        /// <summary>
        /// Web API builds a controller for each request, so every parameter here must be resolvable
        /// by the configured dependency resolver, or activation of this controller fails before any
        /// action runs.
        /// </summary>
        public DatabasesController(IDatabasesTransaction databaseTransaction, IUserPermissionsTransaction userPermTransaction
            , IUserTransaction userTransaction, IWebsitesTransaction websitesTransaction
            , IEmailHelperTransaction emailHelperTransaction, IServersTransaction serversTransaction
            , IProviderTransaction providerTransaction, ICustomerSettingTransaction customerSettingTransaction)
        {
        }

        // GET api/databases?Name=DBName&Type=MYSQL&UserId=1
        [HttpGet]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage ListAllDatabases([FromUri] DatabaseSearchDto searchDto)
        {
            // Query binding fills DatabaseSearchDto from the URI, for example
            // ?Name=DBName&Type=MYSQL&UserId=1. ValidateModel runs against that bound object
            // before this body.
            return null;
        }

        // To fetch database user's assigned databases
        // GET api/databases/users/{databaseUserId:int}/assigned-databases
        [HttpGet]
        [Route("users/{databaseUserId:int:min(1)}/assigned-databases")]
        public HttpResponseMessage GetUsersAssignedDatabase(int databaseUserId)
        {
            // The int:min(1) constraint means ids of 0 or less match no route, so such requests
            // never reach this action. The same holds for every {…:int:min(1)} segment in this
            // controller.
            return null;
        }

        // post a database
        // Post api/databases
        [HttpPost]
        [Route("")]
        [Audit("Databases", "AddDatabase", "", "input.DatabaseName")]
        [ValidateModel]
        public HttpResponseMessage AddDatabase(DatabaseDto input)
        {
            return null;
        }

        // get database by id
        // GET api/databases/{databaseId}
        [HttpGet]
        [Route("{databaseId:int:min(1)}")]
        public HttpResponseMessage GetDatabaseDetail(int databaseId)
        {
            // The int constraint keeps literal segments such as "system", "import" and "users"
            // from binding as a databaseId. Those paths go to their own actions instead.
            return null;
        }

        // put a database
        // PUT api/databases/{databaseId}
        [HttpPut]
        [Route("{databaseId:int:min(1)}")]
        [ValidateModel]
        [Audit("Database", "UpdateDatabase", "input.DatabaseId", "")]
        public HttpResponseMessage UpdateDatabase(int databaseId, UpdateDatabaseDto input)
        {
            // The id comes from the route, while the Audit attribute reads input.DatabaseId from
            // the body. The two values are separate bindings.
            return null;
        }

        // delete a database
        // DELETE api/databases/{databaseId}
        [HttpDelete]
        [Route("{databaseId:int:min(1)}")]
        [Audit("Database", "DeleteDatabase", "databaseId", "")]
        public HttpResponseMessage DeleteDatabase(int databaseId)
        {
            return null;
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
            // This shares the "{databaseId}/…" prefix with connectivity, backup, shrink, restore
            // and action-history. Only the final literal segment and the HTTP verb tell these
            // routes apart.
            return null;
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
            return null;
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
            // System databases use ImportDatabaseSearchDto, the same search type as
            // ListSystemDatabaseUsers, so changing that DTO affects both listings.
            return null;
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
            return null;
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
            return null;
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
            return null;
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
            return null;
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
            // "users/system" cannot reach this action because "system" fails the int constraint on
            // databaseUserId.
            return null;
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
            // A PUT on a sub-path such as change-password leaves PUT on "users/{id}" itself
            // unbound in this controller.
            return null;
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
            return null;
        }

        [HttpPut]
        [Route("users/{databaseUserId:int:min(1)}/avg-sync")]
        [Audit("Database", "AVGSyncDatabase", "databaseUserId", "")]
        public HttpResponseMessage AVGSyncDatabaseUser(int databaseUserId)
        {
            // This follows the same users/{databaseUserId} pattern as the other user routes, with
            // the id at 1 or more, and it is audited by databaseUserId.
            return null;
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
            // This is the mirror of AssignUserstoDatabase: here the route id names the database
            // user, and the body lists databases.
            return null;
        }

        // GET api/databases/users/system?type=MYSQL
        [HttpGet]
        [Route("users/system")]
        [ValidateModel]
        public HttpResponseMessage ListSystemDatabaseUsers([FromUri] ImportDatabaseSearchDto searchDto)
        {
            return null;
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
            // databaseId comes from the route, and the paging and filter values come from the
            // query through searchDto.
            return null;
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
            // No body is bound here, so ValidateModel has only the route id to check.
            return null;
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
            return null;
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
            // Unlike backup and shrink, restore also binds a body, RestoreDatabaseDto, which
            // ValidateModel checks.
            return null;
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
            // This GET shares its URL with AddInstanceToUser, and only the verb selects between
            // them. [FromUri] on userid still takes the value from the route segment.
            return null;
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
            // The Audit attribute records instanceToUserDto.UserName from the body, not the userid
            // taken from the route.
            return null;
        }
    }
}
