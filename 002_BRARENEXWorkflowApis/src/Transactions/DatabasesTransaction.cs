/*
 * Manages databases and database logins in two places at once: the agent of the server a role runs
 * on, and the panel's own rows. Most changes follow one order: resolve the server, call the agent
 * through a disposable endpoint, and only when the agent reports success write the rows and
 * complete the UnitOfWorkScope. A refused agent call therefore leaves the panel rows as they were.
 * Assignments between users and databases are diffed by Assign against the stored link rows, with
 * Grant performing each add or revoke on the server. Task methods queue, list and run backup,
 * restore and shrink work as DatabaseTask rows whose status moves from Pending to Completed or
 * Failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Databases;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Databases;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Databases and database users over the Database, DatabaseUser, DatabaseUserToDatabase,
    /// DatabaseTask and InstanceToUser tables; the work on the database server goes through its
    /// agent (IDatabasesEndpoint of the server the role runs on). Backups and restores are queued
    /// as DatabaseTask rows ("Backup"/"Restore", status "Pending") and run by BackupDatabase and
    /// RestoreDatabase.
    /// </summary>
    public class DatabasesTransaction : HostingTransactionBase, IDatabasesTransaction
    {
        /// <summary>
        /// Task names and the initial status are matched as exact strings by RunTasks and the task
        /// filters, so stored rows must use these values.
        /// </summary>
        public const string BackupTask = "Backup";
        public const string RestoreTask = "Restore";
        public const string ShrinkTask = "Shrink";
        public const string Pending = "Pending";

        public DatabasesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Databases

        public DatabasesDto ListAllDatabases(DatabaseSearchDto searchDto)
        {
            // A null search becomes an empty one, so every filter below is skipped and all
            // databases are listed.
            searchDto = searchDto ?? new DatabaseSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                IQueryable<Database> query = uow.Repository<Database>();
                if (searchDto.OwnerId > 0) query = query.Where(x => x.OwnerId == searchDto.OwnerId);
                if (searchDto.WebsiteId > 0) query = query.Where(x => x.WebsiteId == searchDto.WebsiteId);
                if (!string.IsNullOrEmpty(searchDto.Provider)) query = query.Where(x => x.Provider == searchDto.Provider);
                if (!string.IsNullOrEmpty(searchDto.DatabaseName)) query = query.Where(x => x.DatabaseName.Contains(searchDto.DatabaseName));
                if (searchDto.DatabaseUserId > 0)
                {
                    // The database ids linked to the user are loaded into memory first and then
                    // applied as an IN filter on the main query.
                    var ids = uow.Repository<DatabaseUserToDatabase>().Where(x => x.DatabaseUserId == searchDto.DatabaseUserId).Select(x => x.DatabaseId).ToList();
                    query = query.Where(x => ids.Contains(x.Id));
                }
                // The count is taken before paging, so TotalRecords is the full match count, not
                // the page size.
                var total = query.Count();
                // ToList ends the query before mapping, and ToDto then runs its own queries for
                // every database on the page.
                var databases = Page(query.OrderBy(x => x.DatabaseName), searchDto).ToList().Select(ToDto).ToList();
                scope.Complete();
                return Status(new DatabasesDto { Databases = databases, TotalRecords = total }, HttpStatusCode.OK, null);
            }
        }

        public DatabasesDto GetAssignedDatabaseUsers(DatabaseSearchDto searchDto) => ListAllDatabases(searchDto);

        public DatabaseDto AddDatabase(DatabaseDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The server is resolved from the role first, and nothing else is checked or
                // created when the role has none.
                var server = ServerOfRole(input.ServerRoleId);
                if (server == null)
                {
                    return Status(input, HttpStatusCode.NotFound, "database server role not found");
                }
                // Name uniqueness is per name, role and instance, and it is checked in the panel
                // before the agent is asked to create anything.
                var available = IsDatabaseNameAvailable(input.DatabaseName, input.ServerRoleId, input.InstanceName);
                if (!available.Success)
                {
                    return Status(input, HttpStatusCode.Conflict, available.Message);
                }
                StatusPDto created;
                // The endpoint is disposed before its reply is examined.
                using (var endpoint = Endpoints.GetDatabasesEndpoint(server.Id))
                {
                    created = endpoint.CreateDatabase(new CreateDatabasePDto { DatabaseName = input.DatabaseName, InstanceName = input.InstanceName, DataFileSize = input.DataFileSize, LogFileSize = input.LogFileSize });
                }
                // A null reply counts as failure: the agent's status goes back through FromAgent
                // and no row is written.
                if (created == null || !created.IsSucceed)
                {
                    return FromAgent(input, created, "database not created");
                }
                // The row is written only after the agent created the database. OwnerId falls back
                // to the API user when none is given, so OwnerId 0 with ApiUserId 12 stores 12.
                var database = new UnitOfWork().Repository<Database>().Add(new Database
                {
                    DatabaseName = input.DatabaseName,
                    Provider = input.Provider,
                    InstanceName = input.InstanceName,
                    ServerRoleId = input.ServerRoleId,
                    ServerId = server.Id,
                    OwnerId = input.OwnerId > 0 ? input.OwnerId : input.ApiUserId,
                    WebsiteId = input.WebsiteId,
                    DataFileSize = input.DataFileSize,
                    LogFileSize = input.LogFileSize,
                    CResourceId = input.CResourceId,
                    CreatedBy = input.ApiUserId,
                    CreatedDate = DateTime.Now
                });
                scope.Complete();
                // The reply is built from the stored row, so it carries the new id and the server
                // name, with Created status.
                return Status(ToDto(database), HttpStatusCode.Created, "database created");
            }
        }

        public DatabaseDto GetDatabaseDetails(int databaseId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var database = new UnitOfWork().Repository<Database>().FirstOrDefault(x => x.Id == databaseId);
                scope.Complete();
                // A missing id returns null, not a NotFound status.
                return database == null ? null : Status(ToDto(database), HttpStatusCode.OK, null);
            }
        }

        public DatabaseDto UpdateDatabase(UpdateDatabaseDto input, DatabaseDto databaseDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var databases = new UnitOfWork().Repository<Database>();
                // The row is found by the id in databaseDetails; input supplies only the new
                // values.
                var database = databases.FirstOrDefault(x => x.Id == databaseDetails.DatabaseId);
                if (database == null)
                {
                    return Status(databaseDetails, HttpStatusCode.NotFound, "database not found");
                }
                // Only panel values change here and the agent is not called, so sizes on the
                // server stay as they are.
                database.DataFileSize = input.DataFileSize;
                database.LogFileSize = input.LogFileSize;
                // CResourceId is kept when the input gives 0 or less.
                if (input.CResourceId > 0) database.CResourceId = input.CResourceId;
                databases.Update(database);
                scope.Complete();
                return Status(ToDto(database), HttpStatusCode.OK, "database updated");
            }
        }

        public StatusDto DeleteDatabase(int apiUserId, DatabaseDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var database = uow.Repository<Database>().FirstOrDefault(x => x.Id == input.DatabaseId);
                if (database == null)
                {
                    return Status(HttpStatusCode.NotFound, "database not found");
                }
                StatusPDto deleted;
                // The agent drops the database before any row is touched, so a refusal leaves
                // links, tasks and the database row in place.
                using (var endpoint = Endpoints.GetDatabasesEndpoint(database.ServerId))
                {
                    deleted = endpoint.DeleteDatabase(Base(database));
                }
                if (deleted == null || !deleted.IsSucceed)
                {
                    return FromAgent(new StatusDto(), deleted, "database not deleted");
                }
                // Link and task rows are deleted first so that no row is left pointing at the
                // removed database.
                uow.Repository<DatabaseUserToDatabase>().Where(x => x.DatabaseId == database.Id).Delete();
                uow.Repository<DatabaseTask>().Where(x => x.DatabaseId == database.Id).Delete();
                uow.Repository<Database>().Delete(database);
                scope.Complete();
                return Status(HttpStatusCode.OK, "database deleted");
            }
        }

        /// <summary>Grants the database to the users listed and takes it from its other users.</summary>
        public StatusDto AssignUsersToDatabase(AssignUserstoDatabaseDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var database = uow.Repository<Database>().FirstOrDefault(x => x.Id == input.DatabaseId);
                if (database == null)
                {
                    return Status(HttpStatusCode.NotFound, "database not found");
                }
                // The database's current links are the baseline, and Assign makes them match
                // exactly the users listed. For example, current users 1 and 2 with a list of 2
                // and 3 revokes 1, keeps 2 and grants 3.
                var status = Assign(uow, new[] { database }, UsersByIds(uow, input.DatabaseUserIds),
                    uow.Repository<DatabaseUserToDatabase>().Where(x => x.DatabaseId == database.Id).ToList());
                // Complete is reached only when Assign reports success.
                if (status.Success) scope.Complete();
                return status;
            }
        }

        public DatabasesDto ListSystemDatabases(ImportDatabaseSearchDto searchDto)
        {
            var server = ServerOfRole(searchDto.ServerRoleId);
            if (server == null)
            {
                return Status(new DatabasesDto(), HttpStatusCode.NotFound, "database server role not found");
            }
            DatabasesPDto onServer;
            using (var endpoint = Endpoints.GetDatabasesEndpoint(server.Id))
            {
                // The agent lists every database on the instance, and those already known are
                // removed below.
                onServer = endpoint.GetDatabases(new DatabaseBasePDto { Provider = searchDto.Provider, InstanceName = searchDto.InstanceName });
            }
            // Known names are those recorded for this server, compared without regard to case, so
            // what remains could still be imported.
            var known = new UnitOfWork().Repository<Database>().Where(x => x.ServerId == server.Id).Select(x => x.DatabaseName).ToList();
            // The name filter is a case-insensitive substring match. The list is not paged, and
            // TotalRecords counts the filtered list.
            var databases = (onServer?.Databases ?? new List<string>()).Where(x => !known.Contains(x, StringComparer.OrdinalIgnoreCase))
                .Where(x => string.IsNullOrEmpty(searchDto.DatabaseName) || x.IndexOf(searchDto.DatabaseName, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(x => new DatabaseDto { DatabaseName = x, Provider = searchDto.Provider, InstanceName = searchDto.InstanceName, ServerRoleId = searchDto.ServerRoleId, ServerId = server.Id, ServerName = server.Name })
                .ToList();
            return Status(new DatabasesDto { Databases = databases, TotalRecords = databases.Count }, HttpStatusCode.OK, null);
        }

        /// <summary>Records a database that exists on the server but not in the panel.</summary>
        public ImportDatabaseDto ImportDatabase(ImportDatabaseDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var server = ServerOfRole(input.ServerRoleId);
                if (server == null)
                {
                    return Status(input, HttpStatusCode.NotFound, "database server role not found");
                }
                StatusPDto exists;
                using (var endpoint = Endpoints.GetDatabasesEndpoint(server.Id))
                {
                    // The agent must confirm the database exists before the panel checks for a
                    // duplicate record.
                    exists = endpoint.DatabaseExists(new DatabaseBasePDto { DatabaseName = input.DatabaseName, InstanceName = input.InstanceName, Provider = input.Provider });
                }
                if (exists == null || !exists.IsSucceed)
                {
                    return FromAgent(input, exists, "database not found on the server");
                }
                if (!IsDatabaseNameAvailable(input.DatabaseName, input.ServerRoleId, input.InstanceName).Success)
                {
                    return Status(input, HttpStatusCode.Conflict, "database already in the panel");
                }
                // No file sizes are recorded for an imported database, and ownership falls back to
                // the API user as in AddDatabase.
                var database = new UnitOfWork().Repository<Database>().Add(new Database
                {
                    DatabaseName = input.DatabaseName,
                    Provider = input.Provider,
                    InstanceName = input.InstanceName,
                    ServerRoleId = input.ServerRoleId,
                    ServerId = server.Id,
                    OwnerId = input.OwnerId > 0 ? input.OwnerId : input.ApiUserId,
                    WebsiteId = input.WebsiteId,
                    CreatedBy = input.ApiUserId,
                    CreatedDate = DateTime.Now
                });
                scope.Complete();
                // The new id is copied onto the input after Complete, and the input itself is
                // returned.
                input.DatabaseId = database.Id;
                return Status(input, HttpStatusCode.Created, "database imported");
            }
        }

        public ConnectivityDto CheckConnectivity(DatabaseBaseDto databaseManager)
        {
            ConnectivityPDto connectivity;
            using (var endpoint = Endpoints.GetDatabasesEndpoint(databaseManager.ServerId))
            {
                connectivity = endpoint.CheckConnectivity(new DatabaseBasePDto { Provider = databaseManager.Provider, DatabaseName = databaseManager.DatabaseName, UserName = databaseManager.AdminName, UserPassword = databaseManager.AdminPassword });
            }
            // A null reply counts as not connected, which maps to BadRequest.
            var connected = connectivity != null && connectivity.IsConnected;
            return Status(new ConnectivityDto { IsConnected = connected }, connected ? HttpStatusCode.OK : HttpStatusCode.BadRequest, connected ? "connected" : "not connected");
        }

        public DatabaseBasePDto GetDatabaseCredentials(int serverRoleId, string completeInstanceName, string databaseType, ref string serverIp, ref int serverId)
        {
            var server = ServerOfRole(serverRoleId);
            // The ref values change only when the role has a server; otherwise the caller's values
            // stay.
            if (server != null)
            {
                serverIp = server.Ip;
                serverId = server.Id;
            }
            return new DatabaseBasePDto { Provider = databaseType, InstanceName = completeInstanceName };
        }

        public DatabaseRootPath GetSqlRootPath(int serverId, DatabaseBasePDto databaseBase)
        {
            using (var endpoint = Endpoints.GetDatabasesEndpoint(serverId))
            {
                return endpoint.GetRootPath(databaseBase);
            }
        }

        public StatusDto IsDatabaseNameAvailable(string databaseName, int serverRoleId, string instanceName)
        {
            // The match is exact on name, role and instance, and callers test the Success of the
            // returned status.
            var taken = new UnitOfWork().Repository<Database>().Any(x => x.DatabaseName == databaseName && x.ServerRoleId == serverRoleId && x.InstanceName == instanceName);
            return taken ? Status(HttpStatusCode.Conflict, "database name already in use") : Status(HttpStatusCode.OK, "database name available");
        }

        #endregion

        #region Tasks: backup, restore, shrink

        public DatabaseTaskDto AddDatabaseTask(DatabaseTaskDto model)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // An empty TaskStatus becomes Pending, the only status RunTasks picks up.
                // ModifiedBy starts equal to AddedBy, and both dates start at now.
                var task = new UnitOfWork().Repository<DatabaseTask>().Add(new DatabaseTask
                {
                    DatabaseId = model.DatabaseId,
                    TaskName = model.TaskName,
                    DatabaseFilePath = model.DatabaseFilePath,
                    SourceServerId = model.SourceServerId,
                    TargetServerId = model.TargetServerId,
                    TaskStatus = string.IsNullOrEmpty(model.TaskStatus) ? Pending : model.TaskStatus,
                    DateAdded = DateTime.Now,
                    DateModified = DateTime.Now,
                    AddedBy = model.AddedBy,
                    ModifiedBy = model.AddedBy
                });
                scope.Complete();
                return Status(ToDto(task), HttpStatusCode.Created, "task added");
            }
        }

        public DatabaseTasksDto ListAllDatabaseTasks(DatabaseTaskSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Tasks are always limited to one database, and Flag, when set, must equal the
                // task name, such as Backup.
                var query = new UnitOfWork().Repository<DatabaseTask>().Where(x => x.DatabaseId == searchDto.DatabaseId);
                if (!string.IsNullOrEmpty(searchDto.Flag)) query = query.Where(x => x.TaskName == searchDto.Flag);
                var total = query.Count();
                // Tasks are listed newest first by Id and paged after the total count.
                var tasks = Page(query.OrderByDescending(x => x.Id), searchDto).ToList().Select(ToDto).ToList();
                scope.Complete();
                return Status(new DatabaseTasksDto { DatabaseTasks = tasks, DatabaseId = searchDto.DatabaseId, TotalRecords = total }, HttpStatusCode.OK, null);
            }
        }

        /// <summary>Shrinks the database now and records it as a task.</summary>
        public StatusDto ShrinkDatabase(DatabaseTaskDto input, DatabaseDto databaseDto)
        {
            StatusPDto shrunk;
            using (var endpoint = Endpoints.GetDatabasesEndpoint(databaseDto.ServerId))
            {
                // The shrink runs at once on the agent, and the task row written afterwards only
                // records the outcome.
                shrunk = endpoint.ShrinkDatabase(new DatabaseBasePDto { DatabaseName = databaseDto.DatabaseName, InstanceName = databaseDto.InstanceName, Provider = databaseDto.Provider });
            }
            input.TaskName = ShrinkTask;
            // The task is stored as Completed or Failed, never Pending, so RunTasks will not run
            // it again.
            input.TaskStatus = shrunk != null && shrunk.IsSucceed ? "Completed" : "Failed";
            AddDatabaseTask(input);
            // The result reflects the agent's reply, not the task insert.
            return FromAgent(new StatusDto(), shrunk, "database shrunk");
        }

        /// <summary>Runs the pending backup tasks that the user queued: each writes a backup file of its database.</summary>
        public StatusDto BackupDatabase(int apiUserId) => RunTasks(apiUserId, BackupTask, (endpoint, database, task) =>
        {
            // The file name is the database name, an underscore, a 14-digit local timestamp down
            // to the second, and .bak.
            var fileName = database.DatabaseName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
            // A task without a path sends the folder name Backups as the target.
            var folder = string.IsNullOrEmpty(task.DatabaseFilePath) ? "Backups" : task.DatabaseFilePath;
            var status = endpoint.BackupDatabase(new BackupDatabasePDto { DatabaseName = database.DatabaseName, BackupFileName = fileName, TargetPath = folder });
            // The task's path is replaced by the full file path, with one backslash between folder
            // and file, whatever the agent replied. For example, folder D:\Bak\ and file
            // Shop_x.bak give D:\Bak\Shop_x.bak, which a later restore task can use.
            task.DatabaseFilePath = folder.TrimEnd('\\', '/') + "\\" + fileName;
            return status;
        });

        /// <summary>Runs the pending restore tasks that the user queued, each from its backup file.</summary>
        public StatusDto RestoreDatabase(int apiUserId) => RunTasks(apiUserId, RestoreTask, (endpoint, database, task) =>
            endpoint.RestoreDatabase(new DatabaseBasePDto { DatabaseName = database.DatabaseName, InstanceName = database.InstanceName, Provider = database.Provider, DevicePath = task.DatabaseFilePath }));

        /// <summary>The scheduled backups and restores: every user's pending tasks.</summary>
        public StatusDto DatabasesBackupRequest() => BackupDatabase(0);

        /// <summary>
        /// A user id of 0 lifts the user filter in RunTasks, so every user's pending restore tasks
        /// run.
        /// </summary>
        public StatusDto DatabasesRestoreRequest() => RestoreDatabase(0);

        public StatusDto RestoreDatabaseImmediate(int databaseId, string backupFilePath)
        {
            // Unlike RestoreDatabase, this restores straight from the given path and writes no
            // task row.
            var database = new UnitOfWork().Repository<Database>().FirstOrDefault(x => x.Id == databaseId);
            if (database == null)
            {
                return Status(HttpStatusCode.NotFound, "database not found");
            }
            using (var endpoint = Endpoints.GetDatabasesEndpoint(database.ServerId))
            {
                var status = Base(database);
                status.DevicePath = backupFilePath;
                return FromAgent(new StatusDto(), endpoint.RestoreDatabase(status), "database restored");
            }
        }

        StatusDto RunTasks(int apiUserId, string taskName, Func<IDatabasesEndpoint, Database, DatabaseTask, StatusPDto> run)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Only Pending tasks of this name are picked up. An apiUserId of 0 takes every
                // user's tasks, and any other value takes only the tasks that user added.
                var tasks = uow.Repository<DatabaseTask>().Where(x => x.TaskName == taskName && x.TaskStatus == Pending && (apiUserId == 0 || x.AddedBy == apiUserId)).ToList();
                var errors = new List<string>();
                foreach (var task in tasks)
                {
                    // A task whose database row is gone keeps a null status and is marked Failed
                    // without any agent call.
                    var database = uow.Repository<Database>().FirstOrDefault(x => x.Id == task.DatabaseId);
                    StatusPDto status = null;
                    if (database != null)
                    {
                        using (var endpoint = Endpoints.GetDatabasesEndpoint(database.ServerId))
                        {
                            status = run(endpoint, database, task);
                        }
                    }
                    // Every task picked up leaves Pending here as Completed or Failed, so a failed
                    // one is not picked up by the next run. RetryCount grows by one per run.
                    var done = status != null && status.IsSucceed;
                    task.TaskStatus = done ? "Completed" : "Failed";
                    task.DateModified = DateTime.Now;
                    task.RetryCount++;
                    uow.Repository<DatabaseTask>().Update(task);
                    // The error text names the task and the database id, and it appends the
                    // agent's errors when the agent sent any.
                    if (!done) errors.Add(taskName + " of database " + task.DatabaseId + " failed" + (status?.Errors?.Count > 0 ? ": " + string.Join("; ", status.Errors) : ""));
                }
                // Complete is reached after the loop whether or not tasks failed, so the status
                // updates are kept; an exception from an agent call leaves the loop before this
                // line.
                scope.Complete();
                // Three successful backups report "3 backup task(s) done", while any failure turns
                // the whole result into BadRequest with the collected errors.
                return errors.Count == 0 ? Status(HttpStatusCode.OK, tasks.Count + " " + taskName.ToLowerInvariant() + " task(s) done") : Status(HttpStatusCode.BadRequest, taskName + " failed", errors);
            }
        }

        #endregion

        #region Database users

        public DatabaseUsersDto ListAllDatabaseUsers(DatabaseUserSearchDto searchDto)
        {
            // A null search becomes an empty one, and the filters follow the same pattern as
            // ListAllDatabases from the user side.
            searchDto = searchDto ?? new DatabaseUserSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                IQueryable<DatabaseUser> query = uow.Repository<DatabaseUser>();
                if (searchDto.OwnerId > 0) query = query.Where(x => x.OwnerId == searchDto.OwnerId);
                if (!string.IsNullOrEmpty(searchDto.Provider)) query = query.Where(x => x.Provider == searchDto.Provider);
                if (!string.IsNullOrEmpty(searchDto.DatabaseUserName)) query = query.Where(x => x.DatabaseUserName.Contains(searchDto.DatabaseUserName));
                if (searchDto.DatabaseId > 0)
                {
                    // The ids of users linked to the database are loaded first and applied as an
                    // IN filter.
                    var ids = uow.Repository<DatabaseUserToDatabase>().Where(x => x.DatabaseId == searchDto.DatabaseId).Select(x => x.DatabaseUserId).ToList();
                    query = query.Where(x => ids.Contains(x.Id));
                }
                var total = query.Count();
                var users = Page(query.OrderBy(x => x.DatabaseUserName), searchDto).ToList().Select(ToDto).ToList();
                scope.Complete();
                return Status(new DatabaseUsersDto { DatabaseUsers = users, TotalRecords = total }, HttpStatusCode.OK, null);
            }
        }

        public DatabaseUsersDto GetAssignedDatabases(DatabaseUserSearchDto searchDto) => ListAllDatabaseUsers(searchDto);

        public DatabaseUserDto AddDatabaseUser(DatabaseUserDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var server = ServerOfRole(input.ServerRoleId);
                if (server == null)
                {
                    return Status(input, HttpStatusCode.NotFound, "database server role not found");
                }
                // The login name must be free for the role and instance in the panel before the
                // agent creates it.
                if (!IsDatabaseUserNameAvailable(input.DatabaseUserName, input.ServerRoleId, input.InstanceName).Success)
                {
                    return Status(input, HttpStatusCode.Conflict, "database user name already in use");
                }
                StatusPDto created;
                using (var endpoint = Endpoints.GetDatabasesEndpoint(server.Id))
                {
                    // The login is created on the server before any row exists, and a refusal
                    // returns without writing.
                    created = endpoint.CreateLogin(new DatabaseBasePDto { UserName = input.DatabaseUserName, UserPassword = input.Password, InstanceName = input.InstanceName, Provider = input.Provider });
                }
                if (created == null || !created.IsSucceed)
                {
                    return FromAgent(input, created, "database user not created");
                }
                // OwnerId falls back to the API user, and ServerId is taken from the role's
                // server, not from the input.
                var user = new UnitOfWork().Repository<DatabaseUser>().Add(new DatabaseUser
                {
                    DatabaseUserName = input.DatabaseUserName,
                    Password = input.Password,
                    Provider = input.Provider,
                    InstanceName = input.InstanceName,
                    ServerRoleId = input.ServerRoleId,
                    ServerId = server.Id,
                    OwnerId = input.OwnerId > 0 ? input.OwnerId : input.ApiUserId,
                    CreatedBy = input.ApiUserId,
                    CreatedDate = DateTime.Now
                });
                scope.Complete();
                return Status(ToDto(user), HttpStatusCode.Created, "database user created");
            }
        }

        public DatabaseUserDto GetDatabaseUserDetails(int databaseUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var user = new UnitOfWork().Repository<DatabaseUser>().FirstOrDefault(x => x.Id == databaseUserId);
                scope.Complete();
                return user == null ? null : Status(ToDto(user), HttpStatusCode.OK, null);
            }
        }

        /// <summary>Changes the user's password on the server and in the panel.</summary>
        public StatusDto UpdateDatabaseUser(DatabaseUserDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<DatabaseUser>();
                // Only the password changes; the other values of input are not used here.
                var user = users.FirstOrDefault(x => x.Id == input.DatabaseUserId);
                if (user == null)
                {
                    return Status(HttpStatusCode.NotFound, "database user not found");
                }
                StatusPDto changed;
                using (var endpoint = Endpoints.GetDatabasesEndpoint(user.ServerId))
                {
                    // Name, instance and provider come from the stored row, so the call targets
                    // the login the panel recorded.
                    changed = endpoint.ChangeUserPassword(new DatabaseBasePDto { UserName = user.DatabaseUserName, UserPassword = input.Password, InstanceName = user.InstanceName, Provider = user.Provider });
                }
                if (changed == null || !changed.IsSucceed)
                {
                    return FromAgent(new StatusDto(), changed, "password not changed");
                }
                // The stored password is updated only after the server accepted the change, so the
                // two stay in step.
                user.Password = input.Password;
                users.Update(user);
                scope.Complete();
                return Status(HttpStatusCode.OK, "password changed");
            }
        }

        public StatusDto DeleteDatabaseUser(int apiUserId, DatabaseUserDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<DatabaseUser>().FirstOrDefault(x => x.Id == input.DatabaseUserId);
                if (user == null)
                {
                    return Status(HttpStatusCode.NotFound, "database user not found");
                }
                StatusPDto deleted;
                // The login is dropped on the server first, and its links and row are removed only
                // on success.
                using (var endpoint = Endpoints.GetDatabasesEndpoint(user.ServerId))
                {
                    deleted = endpoint.DeleteLogin(new DatabaseBasePDto { UserName = user.DatabaseUserName, InstanceName = user.InstanceName, Provider = user.Provider });
                }
                if (deleted == null || !deleted.IsSucceed)
                {
                    return FromAgent(new StatusDto(), deleted, "database user not deleted");
                }
                uow.Repository<DatabaseUserToDatabase>().Where(x => x.DatabaseUserId == user.Id).Delete();
                uow.Repository<DatabaseUser>().Delete(user);
                scope.Complete();
                return Status(HttpStatusCode.OK, "database user deleted");
            }
        }

        /// <summary>Checks that the login of the user exists on its server (an availability-group sync has nothing else to do on a single server).</summary>
        public StatusDto AVGSyncDatabaseUser(int apiUserId, DatabaseUserDto input)
        {
            // The server comes from input.ServerId, not from a stored user row, and nothing in the
            // panel changes.
            using (var endpoint = Endpoints.GetDatabasesEndpoint(input.ServerId))
            {
                return FromAgent(new StatusDto(), endpoint.LoginExists(new DatabaseBasePDto { UserName = input.DatabaseUserName, InstanceName = input.InstanceName, Provider = input.Provider }), "login in sync");
            }
        }

        /// <summary>Grants the user the databases listed and takes its other databases from it.</summary>
        public StatusDto AssignDatabasestoUser(AssignDatabasestoUserDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<DatabaseUser>().FirstOrDefault(x => x.Id == input.DatabaseUserId);
                if (user == null)
                {
                    return Status(HttpStatusCode.NotFound, "database user not found");
                }
                // A null list means no databases, so every current link of the user is revoked.
                var ids = input.DatabaseIds ?? new List<int>();
                // Ids with no database row are dropped by the query, so they are neither granted
                // nor reported.
                var status = Assign(uow, uow.Repository<Database>().Where(x => ids.Contains(x.Id)).ToList(), new List<DatabaseUser> { user },
                    uow.Repository<DatabaseUserToDatabase>().Where(x => x.DatabaseUserId == user.Id).ToList());
                if (status.Success) scope.Complete();
                return status;
            }
        }

        public DatabaseUsersDto ListSystemDatabaseUsers(ImportDatabaseSearchDto searchDto)
        {
            var server = ServerOfRole(searchDto.ServerRoleId);
            if (server == null)
            {
                return Status(new DatabaseUsersDto(), HttpStatusCode.NotFound, "database server role not found");
            }
            UsersPDto onServer;
            using (var endpoint = Endpoints.GetDatabasesEndpoint(server.Id))
            {
                onServer = endpoint.GetUserList(new DatabaseBasePDto { Provider = searchDto.Provider, InstanceName = searchDto.InstanceName });
            }
            // Logins already recorded for this server are removed without regard to case, and the
            // rest are returned unpaged as the importable ones.
            var known = new UnitOfWork().Repository<DatabaseUser>().Where(x => x.ServerId == server.Id).Select(x => x.DatabaseUserName).ToList();
            var users = (onServer?.Users ?? new List<string>()).Where(x => !known.Contains(x, StringComparer.OrdinalIgnoreCase))
                .Select(x => new DatabaseUserDto { DatabaseUserName = x, Provider = searchDto.Provider, InstanceName = searchDto.InstanceName, ServerRoleId = searchDto.ServerRoleId, ServerId = server.Id })
                .ToList();
            return Status(new DatabaseUsersDto { DatabaseUsers = users, TotalRecords = users.Count }, HttpStatusCode.OK, null);
        }

        public StatusDto IsDatabaseUserNameAvailable(string databaseUserName, int serverRoleId, string instanceName)
        {
            var taken = new UnitOfWork().Repository<DatabaseUser>().Any(x => x.DatabaseUserName == databaseUserName && x.ServerRoleId == serverRoleId && x.InstanceName == instanceName);
            return taken ? Status(HttpStatusCode.Conflict, "database user name already in use") : Status(HttpStatusCode.OK, "database user name available");
        }

        #endregion

        #region SQL instances of panel users

        public InstancesToUsersModel GetInstanceToUser(InstanceToUserSearchDto instanceToUser)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Rows are limited to one panel user, ordered by Id and paged after counting.
                var query = new UnitOfWork().Repository<InstanceToUser>().Where(x => x.UserId == instanceToUser.UserId);
                var total = query.Count();
                var rows = Page(query.OrderBy(x => x.Id), instanceToUser).ToList();
                scope.Complete();
                // ServerName is looked up for each row while mapping.
                return Status(new InstancesToUsersModel
                {
                    SqlInstancesToUsers = rows.Select(x => new SqlInstanceToUserDto
                    {
                        SqlInstanceToUserId = x.Id, ServerId = x.ServerId, UserId = x.UserId, InstanceName = x.InstanceName,
                        InstanceIpAddress = x.InstanceIpAddress, Port = x.Port, ServerRoleId = x.ServerRoleId, ServerName = ServerName(x.ServerId)
                    }).ToList(),
                    TotalRecords = total
                }, HttpStatusCode.OK, null);
            }
        }

        public StatusDto AddInstanceToUser(SqlInstanceToUserDto instanceToUser)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The server comes from the role, and its Ip fills InstanceIpAddress when the
                // input leaves that empty.
                var server = ServerOfRole(instanceToUser.ServerRoleId);
                if (server == null)
                {
                    return Status(HttpStatusCode.NotFound, "database server role not found");
                }
                new UnitOfWork().Repository<InstanceToUser>().Add(new InstanceToUser
                {
                    UserId = instanceToUser.UserId, ServerId = server.Id, ServerRoleId = instanceToUser.ServerRoleId, InstanceName = instanceToUser.InstanceName,
                    InstanceIpAddress = string.IsNullOrEmpty(instanceToUser.InstanceIpAddress) ? server.Ip : instanceToUser.InstanceIpAddress, Port = instanceToUser.Port
                });
                scope.Complete();
                return Status(HttpStatusCode.Created, "instance assigned");
            }
        }

        #endregion

        #region Scheduled backup and restore (Rbx)

        /// <summary>
        /// Creates the database through the agent only, with no panel row. The double sizes are
        /// cast to int, which truncates, so 10.9 becomes 10.
        /// </summary>
        public StatusDto AddDatabaseRbx(int serverId, int databaseId, string databaseServerName, string provider, string databaseName, string databasePath, string adminName, string adminPassword, double maxMdfSize, double maxLdfSize)
        {
            using (var endpoint = Endpoints.GetDatabasesEndpoint(serverId))
            {
                return FromAgent(new StatusDto(), endpoint.CreateDatabase(new CreateDatabasePDto { DatabaseName = databaseName, DataFileSize = (int)maxMdfSize, LogFileSize = (int)maxLdfSize }), "database created");
            }
        }

        public StatusDto RestoreDatabaseRbx(int serverId, string sourcePath, DatabaseDto dbDetails)
        {
            // Restores from sourcePath on the given server, with dbDetails supplying name,
            // instance and provider; no panel row changes.
            using (var endpoint = Endpoints.GetDatabasesEndpoint(serverId))
            {
                return FromAgent(new StatusDto(), endpoint.RestoreDatabase(new DatabaseBasePDto { DatabaseName = dbDetails.DatabaseName, InstanceName = dbDetails.InstanceName, Provider = dbDetails.Provider, DevicePath = sourcePath }), "database restored");
            }
        }

        public StatusDto BackupMasterDatabaseRbx(int serverId, string databaseName, string backupFileName, string targetPath, string serverName, string adminName, string adminPassword)
        {
            // Backs up through the agent only, passing the file name and target path on unchanged.
            using (var endpoint = Endpoints.GetDatabasesEndpoint(serverId))
            {
                return FromAgent(new StatusDto(), endpoint.BackupDatabase(new BackupDatabasePDto { DatabaseName = databaseName, BackupFileName = backupFileName, TargetPath = targetPath }), "database backed up");
            }
        }

        #endregion

        #region Mapping

        /// <summary>
        /// Makes the rows of each database (of the list) name exactly the users listed: the server
        /// grants what is added and revokes what is taken away.
        /// </summary>
        StatusDto Assign(UnitOfWork uow, IList<Database> databases, IList<DatabaseUser> users, IList<DatabaseUserToDatabase> current)
        {
            // Every pairing of the given databases and users is wanted, so one database and three
            // users give three rows.
            var wanted = (from d in databases from u in users select new DatabaseUserToDatabase { DatabaseId = d.Id, DatabaseUserId = u.Id }).ToList();
            // Databases named by current links are loaded and merged with the given ones, keeping
            // one per id, so both revokes and grants find their entity; usersById does the same
            // for users.
            var byId = uow.Repository<Database>().Where(x => current.Select(c => c.DatabaseId).Contains(x.Id)).ToList().Concat(databases).GroupBy(x => x.Id).ToDictionary(x => x.Key, x => x.First());
            var usersById = uow.Repository<DatabaseUser>().Where(x => current.Select(c => c.DatabaseUserId).Contains(x.Id)).ToList().Concat(users).GroupBy(x => x.Id).ToDictionary(x => x.Key, x => x.First());
            // Revokes run before grants: links that are stored but not wanted are revoked on the
            // server and then deleted.
            foreach (var row in current.Where(c => !wanted.Any(w => w.DatabaseId == c.DatabaseId && w.DatabaseUserId == c.DatabaseUserId)))
            {
                var status = Grant(byId[row.DatabaseId], usersById[row.DatabaseUserId], false);
                // The first refusal ends the pass and is returned as is, and the rows after it are
                // left unprocessed.
                if (status != null) return status;
                uow.Repository<DatabaseUserToDatabase>().Delete(row);
            }
            // Wanted links not yet stored are granted on the server and then added.
            foreach (var row in wanted.Where(w => !current.Any(c => w.DatabaseId == c.DatabaseId && w.DatabaseUserId == c.DatabaseUserId)))
            {
                var status = Grant(byId[row.DatabaseId], usersById[row.DatabaseUserId], true);
                if (status != null) return status;
                uow.Repository<DatabaseUserToDatabase>().Add(row);
            }
            return Status(HttpStatusCode.OK, "assignments saved");
        }

        /// <summary>Null when the server granted (or revoked); else the refusal.</summary>
        StatusDto Grant(Database database, DatabaseUser user, bool add)
        {
            // A database and a login on different servers are refused before any agent call.
            if (database.ServerId != user.ServerId)
            {
                return Status(HttpStatusCode.BadRequest, "database " + database.DatabaseName + " and user " + user.DatabaseUserName + " are on different servers");
            }
            using (var endpoint = Endpoints.GetDatabasesEndpoint(database.ServerId))
            {
                var manager = Base(database);
                manager.UserName = user.DatabaseUserName;
                // The endpoint of the database's server gets the database's name, instance and
                // provider plus the login name.
                var status = add ? endpoint.AddLoginToDatabase(manager) : endpoint.RemoveLoginFromDatabase(manager);
                // Null means success, so Assign can detect a refusal with one null check.
                return status != null && status.IsSucceed ? null : FromAgent(new StatusDto(), status, (add ? "grant of " : "revoke of ") + database.DatabaseName + " to " + user.DatabaseUserName);
            }
        }

        static List<DatabaseUser> UsersByIds(UnitOfWork uow, List<int> ids)
        {
            // A null id list selects no users.
            ids = ids ?? new List<int>();
            return uow.Repository<DatabaseUser>().Where(x => ids.Contains(x.Id)).ToList();
        }

        /// <summary>
        /// Name, instance and provider are what the agent calls in this class use to locate a
        /// database.
        /// </summary>
        static DatabaseBasePDto Base(Database database) =>
            new DatabaseBasePDto { DatabaseName = database.DatabaseName, InstanceName = database.InstanceName, Provider = database.Provider };

        DatabaseDto ToDto(Database x)
        {
            var uow = new UnitOfWork();
            // Each mapped database costs two extra queries, one for link ids and one for user
            // names, plus the server and owner name lookups.
            var userIds = uow.Repository<DatabaseUserToDatabase>().Where(a => a.DatabaseId == x.Id).Select(a => a.DatabaseUserId).ToList();
            return new DatabaseDto
            {
                DatabaseId = x.Id, DatabaseName = x.DatabaseName, Provider = x.Provider, InstanceName = x.InstanceName, ServerRoleId = x.ServerRoleId,
                ServerId = x.ServerId, ServerName = ServerName(x.ServerId), OwnerId = x.OwnerId, OwnerName = UserName(x.OwnerId), WebsiteId = x.WebsiteId,
                DataFileSize = x.DataFileSize, LogFileSize = x.LogFileSize, CResourceId = x.CResourceId,
                DatabaseUserList = uow.Repository<DatabaseUser>().Where(u => userIds.Contains(u.Id)).Select(u => u.DatabaseUserName).ToList()
            };
        }

        DatabaseUserDto ToDto(DatabaseUser x)
        {
            var uow = new UnitOfWork();
            // Like the database mapping, this gathers the linked database names in two queries,
            // plus the owner name lookup.
            var databaseIds = uow.Repository<DatabaseUserToDatabase>().Where(a => a.DatabaseUserId == x.Id).Select(a => a.DatabaseId).ToList();
            return new DatabaseUserDto
            {
                DatabaseUserId = x.Id, DatabaseUserName = x.DatabaseUserName, Provider = x.Provider, InstanceName = x.InstanceName, ServerRoleId = x.ServerRoleId,
                ServerId = x.ServerId, OwnerId = x.OwnerId, OwnerName = UserName(x.OwnerId),
                DatabaseList = uow.Repository<Database>().Where(d => databaseIds.Contains(d.Id)).Select(d => d.DatabaseName).ToList()
            };
        }

        /// <summary>
        /// A plain copy of the task row, with no lookups.
        /// </summary>
        static DatabaseTaskDto ToDto(DatabaseTask x) => new DatabaseTaskDto
        {
            DatabaseTaskId = x.Id, DatabaseId = x.DatabaseId, TaskName = x.TaskName, DatabaseFilePath = x.DatabaseFilePath, SourceServerId = x.SourceServerId,
            TargetServerId = x.TargetServerId, TaskStatus = x.TaskStatus, DateAdded = x.DateAdded, DateModified = x.DateModified, RetryCount = x.RetryCount,
            AddedBy = x.AddedBy, ModifiedBy = x.ModifiedBy
        };

        #endregion
    }
}
