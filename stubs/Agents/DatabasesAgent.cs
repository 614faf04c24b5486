// The SQL (MS SQL / MySQL) agent of the stand-in (see Program.cs): databases, logins, the logins
// each database grants, and backup files, all in memory and keyed by name.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Databases;

namespace Agents
{
    /// <summary>Databases, logins and backups of the database server.</summary>
    public class DatabasesAgent
    {
        readonly Dictionary<string, HashSet<string>> _databases = Names.Map<HashSet<string>>();
        readonly Dictionary<string, string> _logins = Names.Map<string>();
        readonly Dictionary<string, string> _backups = Names.Map<string>();

        /// <summary>
        /// Always reports a connection whatever the settings, unlike a real check, which fails when
        /// the database server cannot be reached.
        /// </summary>
        public ConnectivityPDto CheckConnectivity(DatabaseBasePDto databaseManager) => new ConnectivityPDto { IsConnected = true };

        public StatusPDto CreateDatabase(CreateDatabasePDto createDatabase)
        {
            if (string.IsNullOrEmpty(createDatabase.DatabaseName) || _databases.ContainsKey(createDatabase.DatabaseName))
                return Program.Failed("Database " + createDatabase.DatabaseName + " already exists or has no name");
            _databases[createDatabase.DatabaseName] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            return Program.Succeeded();
        }

        public StatusPDto DeleteDatabase(DatabaseBasePDto databaseManager) =>
            _databases.Remove(databaseManager.DatabaseName ?? "") ? Program.Succeeded() : Program.Failed("Database " + databaseManager.DatabaseName + " does not exist");

        public StatusPDto DatabaseExists(DatabaseBasePDto databaseManager) =>
            _databases.ContainsKey(databaseManager.DatabaseName ?? "") ? Program.Succeeded() : Program.Failed("Database " + databaseManager.DatabaseName + " does not exist");

        public DatabasesPDto GetDatabases(DatabaseBasePDto databaseManager) => new DatabasesPDto { Databases = _databases.Keys.OrderBy(x => x).ToList() };

        public StatusPDto CreateLogin(DatabaseBasePDto databaseManager)
        {
            if (string.IsNullOrEmpty(databaseManager.UserName) || _logins.ContainsKey(databaseManager.UserName))
                return Program.Failed("Login " + databaseManager.UserName + " already exists or has no name");
            _logins[databaseManager.UserName] = databaseManager.UserPassword;
            return Program.Succeeded();
        }

        public StatusPDto DeleteLogin(DatabaseBasePDto databaseManager)
        {
            if (!_logins.Remove(databaseManager.UserName ?? ""))
                return Program.Failed("Login " + databaseManager.UserName + " does not exist");
            foreach (var users in _databases.Values)
                users.Remove(databaseManager.UserName);
            return Program.Succeeded();
        }

        public StatusPDto LoginExists(DatabaseBasePDto databaseManager) =>
            _logins.ContainsKey(databaseManager.UserName ?? "") ? Program.Succeeded() : Program.Failed("Login " + databaseManager.UserName + " does not exist");

        public UsersPDto GetUserList(DatabaseBasePDto databaseManager) => new UsersPDto { Users = _logins.Keys.OrderBy(x => x).ToList() };

        public StatusPDto ChangeUserPassword(DatabaseBasePDto databaseManager)
        {
            if (!_logins.ContainsKey(databaseManager.UserName ?? ""))
                return Program.Failed("Login " + databaseManager.UserName + " does not exist");
            _logins[databaseManager.UserName] = databaseManager.UserPassword;
            return Program.Succeeded();
        }

        /// <summary>Grants the login the database.</summary>
        public StatusPDto AddLoginToDatabase(DatabaseBasePDto databaseManager)
        {
            if (!_databases.TryGetValue(databaseManager.DatabaseName ?? "", out var users))
                return Program.Failed("Database " + databaseManager.DatabaseName + " does not exist");
            if (!_logins.ContainsKey(databaseManager.UserName ?? ""))
                return Program.Failed("Login " + databaseManager.UserName + " does not exist");
            users.Add(databaseManager.UserName);
            return Program.Succeeded();
        }

        public StatusPDto RemoveLoginFromDatabase(DatabaseBasePDto databaseManager) =>
            _databases.TryGetValue(databaseManager.DatabaseName ?? "", out var users) && users.Remove(databaseManager.UserName ?? "")
                ? Program.Succeeded() : Program.Failed("Login " + databaseManager.UserName + " has no access to " + databaseManager.DatabaseName);

        public DatabaseLoginsPDto GetDatabaseLogins(DatabaseBasePDto databaseManager) =>
            _databases.TryGetValue(databaseManager.DatabaseName ?? "", out var users) ? new DatabaseLoginsPDto { Logins = users.OrderBy(x => x).ToList() }
                : throw new InvalidOperationException("Database " + databaseManager.DatabaseName + " does not exist");

        /// <summary>Records a backup file of the database at TargetPath\BackupFileName.</summary>
        public StatusPDto BackupDatabase(BackupDatabasePDto databaseManager)
        {
            if (!_databases.ContainsKey(databaseManager.DatabaseName ?? ""))
                return Program.Failed("Database " + databaseManager.DatabaseName + " does not exist");
            // Only records the path against the database name and writes no file, whereas a real
            // SQL Server or MySQL backup produces a backup file.
            _backups[(databaseManager.TargetPath ?? "").TrimEnd('\\', '/') + "\\" + databaseManager.BackupFileName] = databaseManager.DatabaseName;
            return Program.Succeeded();
        }

        /// <summary>Restores the database from the backup file at DevicePath, which must be one of its own.</summary>
        public StatusPDto RestoreDatabase(DatabaseBasePDto databaseManager) =>
            _backups.TryGetValue(databaseManager.DevicePath ?? "", out var name) && string.Equals(name, databaseManager.DatabaseName, StringComparison.OrdinalIgnoreCase) && _databases.ContainsKey(name)
                ? Program.Succeeded() : Program.Failed("No backup of " + databaseManager.DatabaseName + " at " + databaseManager.DevicePath);

        /// <summary>
        /// Only checks that the database exists and changes nothing, unlike SQL Server's shrink,
        /// which releases unused file space.
        /// </summary>
        public StatusPDto ShrinkDatabase(DatabaseBasePDto databaseManager) => DatabaseExists(databaseManager);
    }
}
