/*
 * Wraps the API's databases routes for the database pages. Most listings fetch up to 1000 rows
 * through ListDatabases or ListDatabaseUsers, then filter and count in memory, and both helpers
 * copy OwnerName into Username. Reads go through the private Read, which gives null for a refused
 * or empty answer, and callers turn that into empty lists or a false result. Writes use
 * CallOperation or CallStatus and mostly return whether the API accepted them. The instance lookup
 * alone calls HttpRequest directly and blocks on its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRARENEX.Web.Common.ServiceResponses;
using BRARENEX.Web.Models.Databases;
using BRARENEX.Web.Models.Servers;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>Databases and their SQL instances (databases routes).</summary>
    public class DatabaseServiceClient : ServiceClientBase
    {
        /// <summary>
        /// The SQL instances assigned to the user (databases/panel-users/{id}/assigned-instances)
        /// on the server role named, as servers.
        /// </summary>
        public T GetAdDbInstanceByConnectedServerId<T>(int studioId, int serverRoleId, int orchTypeId, string providerCode) where T : DatabaseApiResponse, new()
        {
            // The call blocks on the async request, and the using block disposes the response.
            // studioId is the panel user in the route.
            using (var response = HttpRequest.GetAsync("databases/panel-users/" + studioId + "/assigned-instances").Result)
            {
                // A failed answer returns an empty list that carries its status code.
                var result = new T { StatusCode = response.StatusCode, Models = new List<ServerModel>() };
                if (response.IsSuccessStatusCode)
                {
                    // A missing SqlInstancesToUsers key gives no servers, and serverRoleId 0 keeps
                    // every role. Each entry must hold ServerRoleId, ServerId and ServerName.
                    result.Models = (JObject.Parse(response.Content.ReadAsStringAsync().Result)["SqlInstancesToUsers"] ?? new JArray())
                        .Where(x => serverRoleId == 0 || (int)x["ServerRoleId"] == serverRoleId)
                        .Select(x => new ServerModel { ServerId = (int)x["ServerId"], ServerName = (string)x["ServerName"] }).ToList();
                }
                return result;
            }
        }

        /// <summary>The page's header: the SQL servers that the panel's databases run on.</summary>
        public ServerSystemInfoModel GetServerSystemInfo()
        {
            // This counts the distinct server ids across the listed databases. For example,
            // databases on servers 3, 3 and 7 give 2.
            return new ServerSystemInfoModel { DatabaseServers = GetDatabases().Select(x => x.ServerId).Distinct().Count() };
        }

        /// <summary>The databases (GET databases), filtered by name, provider and owner's name.</summary>
        public IList<DatabaseModel> SearchDatabases(DatabaseSearchModels search, out int totalCount)
        {
            // The name and provider are escaped and sent to the API, with null sent as empty. The
            // user name is then matched locally, exactly and case-sensitively, against OwnerName.
            var list = ListDatabases("DatabaseName=" + Uri.EscapeDataString(search.DatabaseName ?? "") + "&Provider=" + Uri.EscapeDataString(search.Type ?? ""))
                .Where(x => string.IsNullOrEmpty(search.Username) || x.OwnerName == search.Username).ToList();
            // The total is the number of filtered rows, because no paging is applied here.
            totalCount = list.Count;
            return list;
        }

        public IList<DatabaseModel> SearchDatabaseByUser(DatabaseSearchByUserModel search, out int totalCount)
        {
            var list = ListDatabases("OwnerId=" + search.UserId);
            totalCount = list.Count;
            return list;
        }

        public IEnumerable<DatabaseModel> GetDatabaseByWebsite(int websiteId, bool isConfigured, string provider)
        {
            // The website id and provider are the only filters sent, with a null provider sent as
            // empty.
            return ListDatabases("WebsiteId=" + websiteId + "&Provider=" + Uri.EscapeDataString(provider ?? ""));
        }

        /// <summary>The databases of a SQL server role.</summary>
        public IList<DatabaseModel> GetDatabaseByServerRole(int serverRoleId, bool isConfigured)
        {
            // Every database is fetched and filtered by role locally.
            return ListDatabases("").Where(x => x.ServerRoleId == serverRoleId).ToList();
        }

        /// <summary>The databases of the SQL instance that the owner has (all owners' for 0).</summary>
        public IList<DatabaseModel> GetSqlInstanceDatabases(int ownerId, string instanceName)
        {
            // The instance name must match exactly, including case.
            return ListDatabases(ownerId == 0 ? "" : "OwnerId=" + ownerId).Where(x => x.InstanceName == instanceName).ToList();
        }

        public IEnumerable<DatabaseModel> GetDatabases()
        {
            return ListDatabases("");
        }

        /// <summary>The panel's record of the database that the server lists under the same name and server.</summary>
        public Task<DatabaseModel> CompareDatabasesFromServerAndSetAysnc(DatabaseModel database, DatabaseModel systemDatabase)
        {
            // Nothing is called on the server. The result is the first database when the name and
            // server match exactly, and otherwise a completed task holding null.
            return Task.FromResult(database.DatabaseName == systemDatabase.DatabaseName && database.Server == systemDatabase.Server ? database : null);
        }

        public DatabaseModel GetDatabase(int databaseId)
        {
            // Id 0 returns null without a call, and a refusal also gives null.
            return databaseId == 0 ? null : Read<DatabaseModel>("databases/" + databaseId);
        }

        /// <summary>Adds the database (POST databases) or, when it has an id, changes its sizes (PUT databases/{id}).</summary>
        public DatabaseSaveResult SaveDatabase(DatabaseModel input)
        {
            // Adding sends the full set of fields, while updating sends only the owner, sizes and
            // resource. A null OwnerId is sent as 0 on both routes.
            var result = input.DatabaseId == 0
                ? CallOperation("POST databases", new { input.DatabaseName, input.Provider, input.InstanceName, input.ServerRoleId, input.WebsiteId, OwnerId = input.OwnerId ?? 0, input.DataFileSize, input.LogFileSize, input.CResourceId })
                : CallOperation("PUT databases/" + input.DatabaseId, new { input.DatabaseId, OwnerId = input.OwnerId ?? 0, input.DataFileSize, input.LogFileSize, input.CResourceId });
            if (result.OperationFailed())
            {
                // A 409 gives a result whose Message is "Duplicate" and which is not marked
                // successful. Any other failure gives null, so callers must handle both.
                return result.StatusCode == 409 ? new DatabaseSaveResult { Message = "Duplicate" } : null;
            }
            // A new database's id is read from the answer's DatabaseId, and an update keeps the
            // input's id.
            return new DatabaseSaveResult { DatabaseId = input.DatabaseId == 0 ? (int)result.Data["DatabaseId"] : input.DatabaseId, IsSuccessful = true, Message = "" };
        }

        public bool DeleteUserDatabase(int databaseId)
        {
            return CallStatus("DELETE databases/" + databaseId).IsSuccessful;
        }

        /// <summary>The API changes a database user's password (users/{id}/change-password): the database's user of that name.</summary>
        public bool ChangeDatabaseUserPassword(DatabaseValidationModel validation)
        {
            // The user is looked up by exact name among the listed users, and the first match
            // wins. With no match the result is false and nothing is sent.
            var user = ListDatabaseUsers("").FirstOrDefault(x => x.DatabaseUserName == validation.Username);
            return user != null && CallStatus("PUT databases/users/" + user.DatabaseUserId + "/change-password",
                new { DatabaseId = validation.DatabaseId, validation.Password }).IsSuccessful;
        }

        /// <summary>The API renames no database user: a new user of that name is added and assigned to the database.</summary>
        public bool ChangeDatabaseUserNameAndPassword(DatabaseValidationModel validation)
        {
            // The database supplies the new user's provider, instance, role and owner. A missing
            // database ends with false.
            var database = GetDatabase(validation.DatabaseId);
            if (database == null) return false;
            var added = CallOperation("POST databases/users", new { DatabaseUserName = validation.NewUserName, validation.Password, database.Provider, database.InstanceName, database.ServerRoleId, database.OwnerId });
            // The new user's id is read from the answer's DatabaseUserId and assigned alone to the
            // database. The result is true only if both calls succeed.
            return !added.OperationFailed() && AssignUsers2Database(new AssignUserstoDatabaseModel { DatabaseId = validation.DatabaseId, DatabaseUserIds = new List<int> { (int)added.Data["DatabaseUserId"] } });
        }

        public bool AssignUsers2Database(AssignUserstoDatabaseModel model)
        {
            return CallStatus("PUT databases/" + model.DatabaseId + "/assign", model).IsSuccessful;
        }

        public bool AssignDatabases2User(AssignDatabasestoUserModel model)
        {
            return CallStatus("PUT databases/users/" + model.DatabaseUserId + "/assign", model).IsSuccessful;
        }

        /// <summary>Signs in to the database as the user given (POST databases/{id}/connectivity).</summary>
        public bool TestDatabaseConnection(DatabaseConnectivityModel model)
        {
            var result = CallOperation("POST databases/" + model.DatabaseId + "/connectivity",
                new { model.Provider, AdminName = model.DatabaseUserName, AdminPassword = model.DatabaseUserPassword });
            // Only an explicit IsConnected of true counts. A null payload, or a missing or false
            // flag, gives false.
            return !result.OperationFailed() && (bool?)result.Data?["IsConnected"] == true;
        }

        public bool RestoreDatabaseFile(RestoreDatabaseModel model)
        {
            // The model's FileName is sent as BackupFilePath.
            return CallStatus("POST databases/" + model.DatabaseId + "/restore", new { BackupFilePath = model.FileName }).IsSuccessful;
        }

        public bool BackupDatabase(int databaseId)
        {
            return CallStatus("POST databases/" + databaseId + "/backup").IsSuccessful;
        }

        /// <summary>The API's message when the database was shrunk, else null.</summary>
        public string ShrinkDatabase(int databaseId)
        {
            var status = CallStatus("POST databases/" + databaseId + "/shrink");
            // A success with no message gives "", so null means only that the shrink failed.
            return status.IsSuccessful ? status.Message ?? "" : null;
        }

        /// <summary>The databases that the SQL server role's server holds (GET databases/system).</summary>
        public IList<DatabaseModel> GetSystemDatabases(int serverRoleId)
        {
            // A refused or empty answer gives an empty list.
            return Read<DatabasesList>("databases/system?ServerRoleId=" + serverRoleId)?.Databases ?? new List<DatabaseModel>();
        }

        /// <summary>The logins of the SQL server role's server (GET databases/users/system), as users named Username.</summary>
        public IList<DatabaseUserModel> GetSystemDatabaseUsers(string databaseName, int serverRoleId)
        {
            var users = Read<DatabaseUsersList>("databases/users/system?ServerRoleId=" + serverRoleId + "&DatabaseName=" + Uri.EscapeDataString(databaseName ?? ""))?.DatabaseUsers ?? new List<DatabaseUserModel>();
            // These system logins take Username from DatabaseUserName, unlike the listings, which
            // take it from OwnerName.
            users.ForEach(x => x.Username = x.DatabaseUserName);
            return users;
        }

        public StatusModel ImportDatabases(ImportDatabaseModel model)
        {
            return CallStatus("POST databases/import", model);
        }

        public IList<DatabaseUserModel> SearchDatabaseUsers(DatabaseUserSearchModels search, out int totalCount)
        {
            // Username here was set from OwnerName by ListDatabaseUsers, so this filters by owner
            // name. A null IsActive keeps both active and inactive users.
            var list = ListDatabaseUsers("").Where(x => (string.IsNullOrEmpty(search.Username) || x.Username == search.Username)
                && (search.IsActive == null || x.IsActive == search.IsActive)).ToList();
            totalCount = list.Count;
            return list;
        }

        public IList<DatabaseUserModel> GetDatabaseUsersByServerId(int serverRoleId)
        {
            return ListDatabaseUsers("").Where(x => x.ServerRoleId == serverRoleId).ToList();
        }

        public IEnumerable<DatabaseUserModel> GetDatabaseUsers()
        {
            return ListDatabaseUsers("");
        }

        /// <summary>The database users that the website's databases can be given, as combo options.</summary>
        public IList<AyncComboboxDataOptionModel> GetAllDatabaseUsersCombo(int websiteId)
        {
            // Each option's value is the user id as text, and its label is the user name.
            return ListDatabaseUsers("").Select(x => new AyncComboboxDataOptionModel(x.DatabaseUserId.ToString(), x.DatabaseUserName)).ToList();
        }

        public bool IsDatabaseUserExists(string databaseUserName)
        {
            // The API filters by name, and an exact, case-sensitive comparison then decides.
            return ListDatabaseUsers("DatabaseUserName=" + Uri.EscapeDataString(databaseUserName ?? "")).Any(x => x.DatabaseUserName == databaseUserName);
        }

        public DatabaseUserModel GetDatabaseUser(int databaseUserId)
        {
            var user = Read<DatabaseUserModel>("databases/users/" + databaseUserId);
            // Username takes the owner name, as it does in the listings.
            if (user != null) user.Username = user.OwnerName;
            return user;
        }

        public bool AddMasterUser(string databaseUserName, string password, string provider, string instanceName, int serverRoleId, int ownerId, string userPrefix)
        {
            // The prefix is joined directly before the given name.
            return CallStatus("POST databases/users", new { DatabaseUserName = userPrefix + databaseUserName, Password = password, Provider = provider, InstanceName = instanceName, ServerRoleId = serverRoleId, OwnerId = ownerId }).IsSuccessful;
        }

        /// <summary>Adds the database user (POST databases/users) or, when it has an id, changes its password.</summary>
        public DatabaseUserModel SaveDatabaseUser(DatabaseUserModel model)
        {
            var result = model.DatabaseUserId == 0
                ? CallOperation("POST databases/users", model)
                : CallOperation("PUT databases/users/" + model.DatabaseUserId + "/change-password", new { model.Password });
            // A new user is read back from the answer, while a password change returns the given
            // model unchanged. Any refusal gives null.
            return result.OperationFailed() ? null : model.DatabaseUserId == 0 ? result.Data.ToObject<DatabaseUserModel>() : model;
        }

        public bool DeleteDatabaseUser(int databaseUserId)
        {
            return CallStatus("DELETE databases/users/" + databaseUserId).IsSuccessful;
        }

        public bool AVGSyncDatabaseUser(int databaseUserId)
        {
            return CallStatus("PUT databases/users/" + databaseUserId + "/avg-sync").IsSuccessful;
        }

        /// <summary>The database's tasks (GET databases/{id}/action-history).</summary>
        public IList<DatabaseServerTaskModel> SearchDatabaseTasks(DatabaseTaskSearchModels search, out int totalCount)
        {
            // A missing or refused history gives no tasks. Each entry must hold DatabaseId,
            // TaskName, TaskStatus and DateAdded, which map to the task's id, title, status and
            // time.
            var tasks = (Read<JObject>("databases/" + search.DatabaseId + "/action-history")?["DatabaseTasks"] ?? new JArray())
                .Select(x => new DatabaseServerTaskModel { DatabaseId = (int)x["DatabaseId"], Title = (string)x["TaskName"], Status = (string)x["TaskStatus"], Time = (DateTime)x["DateAdded"] }).ToList();
            totalCount = tasks.Count;
            return tasks;
        }

        private List<DatabaseModel> ListDatabases(string query)
        {
            // Every listing asks for one page of at most 1000 rows. An empty query leaves a
            // trailing "&" in the route.
            var list = Read<DatabasesList>("databases?PageSize=1000&" + query)?.Databases ?? new List<DatabaseModel>();
            list.ForEach(x => x.Username = x.OwnerName);
            return list;
        }

        private List<DatabaseUserModel> ListDatabaseUsers(string query)
        {
            var list = Read<DatabaseUsersList>("databases/users?PageSize=1000&" + query)?.DatabaseUsers ?? new List<DatabaseUserModel>();
            list.ForEach(x => x.Username = x.OwnerName);
            return list;
        }

        /// <summary>The route's JSON answer, or null when the API refused it.</summary>
        private T Read<T>(string route) where T : class
        {
            var result = CallOperation("GET " + route);
            // Both a refusal and a null payload give null, so callers fall back to their own
            // defaults.
            return result.OperationFailed() ? null : result.Data?.ToObject<T>();
        }

        /// <summary>
        /// The shape of the list answer, where the property name must match the answer's Databases
        /// key.
        /// </summary>
        private class DatabasesList
        {
            public List<DatabaseModel> Databases { get; set; }
        }

        /// <summary>
        /// The shape of the user list answer, whose DatabaseUsers key fills this list.
        /// </summary>
        private class DatabaseUsersList
        {
            public List<DatabaseUserModel> DatabaseUsers { get; set; }
        }
    }
}
