/*
 * Holds the database page's models: grid searches that extend DataTableSearchModel's paging,
 * database and database-user forms and filters, assignment requests, task rows, import and upload
 * details, and SQL instance and server role data. The Create... wrappers take any sequence, treat
 * null as empty and copy it into a list exposed through a get-only property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Common.ErrorManager;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Databases
{
    // The database page's models (DatabaseController), written from the members it uses; the API
    // answers them through the databases routes.

    /// <summary>The search that a data-table grid posts (sEcho, iDisplayStart, iDisplayLength).</summary>
    public class DataTableSearchModel
    {
        public string sEcho { get; set; }
        /// <summary>
        /// iDisplayStart is the zero-based offset of the first row. With the default length of 50,
        /// a start of 100 asks for rows 101 to 150.
        /// </summary>
        public int iDisplayStart { get; set; }
        public int iDisplayLength { get; set; } = 50;
    }

    public class DatabaseIndexModels
    {
        public string Username { get; set; }
        /// <summary>
        /// SystemInfo has no initializer and is null until set.
        /// </summary>
        public ServerSystemInfoModel SystemInfo { get; set; }
    }

    /// <summary>The SQL servers that the panel knows, as the database page's header shows them.</summary>
    public class ServerSystemInfoModel
    {
        public int DatabaseServers { get; set; }
    }

    public class DatabaseSearchModel : DataTableSearchModel
    {
        public string UName { get; set; }
        public string DatabaseName { get; set; }
        public string Type { get; set; }
    }

    public class DatabaseSearchModels
    {
        public string DatabaseName { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Nullable, so each flag has three states: not set, true or false.
        /// </summary>
        public bool? IsConfigured { get; set; }
        public bool? IsActive { get; set; }
        public string Username { get; set; }
    }

    public class DatabaseSearchByUserModel : DataTableSearchModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
    }

    public class CreateDatabasesModel
    {
        public CreateDatabasesModel(IEnumerable<DatabaseModel> databases)
        {
            // ToList copies the sequence, so later changes to the source do not reach
            // DatabaseModels, and null gives an empty list. The property has no setter, so the
            // list's contents can change but the list cannot be replaced. Having no parameterless
            // constructor, this type and the other two Create... wrappers cannot be created by the
            // MVC default model binder.
            DatabaseModels = (databases ?? new List<DatabaseModel>()).ToList();
        }

        public List<DatabaseModel> DatabaseModels { get; }
    }

    /// <summary>A MySQL database (the page keeps it apart when it compares with the server's list).</summary>
    public class MySqlDb : DatabaseModel
    {
    }

    public class DatabaseUserModel : TemplateModel
    {
        public int DatabaseUserId { get; set; }
        public string DatabaseUserName { get; set; }
        /// <summary>The panel user the database user belongs to.</summary>
        public string Username { get; set; }
        /// <summary>
        /// AllowHtml lets a password containing characters such as &lt; pass MVC request validation
        /// instead of failing the request.
        /// </summary>
        [AllowHtml]
        public string Password { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        public string Provider { get; set; }
        public string InstanceName { get; set; }
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public string Website { get; set; }
        /// <summary>
        /// IsActive starts true; the other flags start false.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public bool IsSystemUser { get; set; }
        public bool IsConfiguredToWebsite { get; set; }
        public bool IsDeletable { get; set; }
        public bool DisplayActiveOnly { get; set; }
        public bool IsFromDatabasePage { get; set; }
        public List<string> DatabaseList { get; set; }
    }

    public class DatabaseUserSearchModel : DataTableSearchModel
    {
        public string UName { get; set; }
        public bool? IsActive { get; set; }
    }

    public class DatabaseUserSearchModels
    {
        public string Username { get; set; }
        public bool? IsActive { get; set; }
    }

    public class CreateDatabaseUsersModel
    {
        public CreateDatabaseUsersModel(IEnumerable<DatabaseUserModel> users)
        {
            DatabaseUserModels = (users ?? new List<DatabaseUserModel>()).ToList();
        }

        public List<DatabaseUserModel> DatabaseUserModels { get; }
    }

    public class UpdateDatabaseUserModel
    {
        public int DatabaseUserId { get; set; }
        public string DatabaseUserName { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// AllowHtml lets this password through request validation as well.
        /// </summary>
        [AllowHtml]
        public string Password { get; set; }
        public int ServerRoleId { get; set; }
        public bool UserOption { get; set; }
        public InputTypes PwdInputType { get; set; }
    }

    /// <summary>What a change of a database's or a database user's name or password carries.</summary>
    public class DatabaseValidationModel
    {
        public int DatabaseId { get; set; }
        public int DatabaseUserId { get; set; }
        public int ServerId { get; set; }
        public string Username { get; set; }
        public string NewUserName { get; set; }
        public string Password { get; set; }
        public string Type { get; set; }
        public bool UserOption { get; set; }
    }

    public class AssignUserstoDatabaseModel
    {
        public int DatabaseId { get; set; }
        /// <summary>
        /// DatabaseUserIds has no initializer and is null unless set; the same holds for
        /// DatabaseIds below.
        /// </summary>
        public List<int> DatabaseUserIds { get; set; }
    }

    public class AssignDatabasestoUserModel
    {
        public int DatabaseUserId { get; set; }
        public List<int> DatabaseIds { get; set; }
    }

    public class DatabaseTaskIndexModel
    {
        public int DatabaseId { get; set; }
        public string DatabaseName { get; set; }
    }

    public class DatabaseTaskSearchModel : DataTableSearchModel
    {
        public int DatabaseId { get; set; }
    }

    public class DatabaseTaskSearchModels
    {
        public int DatabaseId { get; set; }
    }

    public class DatabaseServerTaskModel
    {
        public int DatabaseId { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// A row whose Time is never set holds DateTime.MinValue.
        /// </summary>
        public DateTime Time { get; set; }
    }

    public class CreateDatabaseTaskModels
    {
        public CreateDatabaseTaskModels(IEnumerable<DatabaseServerTaskModel> tasks)
        {
            Tasks = (tasks ?? new List<DatabaseServerTaskModel>()).ToList();
        }

        public List<DatabaseServerTaskModel> Tasks { get; }
    }

    public class ImportDatabaseModel
    {
        public string DatabaseName { get; set; }
        public string Provider { get; set; }
        public string InstanceName { get; set; }
        public int ServerRoleId { get; set; }
        public int WebsiteId { get; set; }
        /// <summary>
        /// Defaults to true here, while ImportDatabaseDetails.CreateForMe defaults to false.
        /// </summary>
        public bool CreateForMe { get; set; } = true;
        public string UserName { get; set; }
    }

    public class ImportDatabaseDetails
    {
        public bool CreateForMe { get; set; }
        public string Username { get; set; }
    }

    public class UploadDatabaseModel
    {
        public int DatabaseId { get; set; }
        public string DatabaseName { get; set; }
        public string Type { get; set; }
        public int WebsiteId { get; set; }
        public string WebsitePath { get; set; }
        public string InstanceName { get; set; }
        public string BasePath { get; set; }
    }

    public class SqlInstanceModel
    {
        public string ServerName { get; set; }
        public string UserName { get; set; }
        public string EncryptedUserName { get; set; }
        public bool IsSuccess { get; set; }
        /// <summary>
        /// Instances has no initializer and is null until set.
        /// </summary>
        public List<SqlInstanceToUserModel> Instances { get; set; }
    }

    public class MySqlInstanceModel : SqlInstanceModel
    {
    }

    /// <summary>A panel user with the SQL instances of a server, each marked when it is assigned.</summary>
    public class ServerUserInstancesModel
    {
        public string UserName { get; set; }
        public List<SqlInstanceToUserModel> SqlInstanceToUser { get; set; }
    }

    /// <summary>A SQL server role as the database page reads it: its server and the administrator it signs in as.</summary>
    public class ServerRoleModel
    {
        public int Id { get; set; }
        /// <summary>
        /// ServerId and ProviderId are nullable, so a role can lack either, while Id is a plain
        /// int.
        /// </summary>
        public int? ServerId { get; set; }
        public int? ProviderId { get; set; }
        public string Provider { get; set; }
        public string InstanceName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public InputTypes InputType { get; set; }
    }

    /// <summary>Empty: the API's DatabaseServerCustomDto carries nothing either.</summary>
    public class DatabaseServerCustomModel
    {
    }
}
