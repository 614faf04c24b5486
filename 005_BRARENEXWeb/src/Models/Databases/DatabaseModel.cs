/*
 * Carries a database's details between MVC views and controllers: identity, owner, website,
 * provider, instance, file sizes, usage figures and an optional database user to create with it.
 * Validation attributes tie fields together. DatabaseName is always required and is
 * pattern-checked only for MySQL. The user name, password and confirmation are required only while
 * CreateDbUser is true, and the confirmation must match the password. Server, Type and Website are
 * aliases over ServerName, Provider and WebsiteName, so either name of each pair sees the same
 * value.
 */
#region References

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;
using BRARENEX.Common.ErrorManager;

#endregion

namespace BRARENEX.Web.Models.Databases
{
    public class DatabaseModel : TemplateModel
    {
        #region Properties

        private int _databaseId;

        public int DatabaseId
        {
            get { return _databaseId; }

            set { _databaseId = value; }
        }

        private int? _ownerId;

        public int? OwnerId
        {
            get { return _ownerId; }

            set { _ownerId = value; }
        }

        private string _ownerName;

        public string OwnerName
        {
            get { return _ownerName; }

            set { _ownerName = value; }
        }

        /// <summary>
        /// The pattern allows only one or more word characters: letters, digits or underscore,
        /// since the class excludes non-word characters and '/'. It is applied only when Provider
        /// is "mysql". For example, "shop_db1" passes and "shop-db" fails. For other providers only
        /// the required check applies.
        /// </summary>
        [LocalizedRequired("database", "JS4")]
        [RegularExpressionIf(@"^[^/\W/]+$", "Provider", "mysql", "database", "JS16")]
        public string DatabaseName { get; set; }

        public string Provider { get; set; }

        public string DatabasePath { get; set; }

        private int _websiteId;

        public int WebsiteId
        {
            get { return _websiteId; }

            set { _websiteId = value; }
        }

        private string _websiteName;

        public string WebsiteName
        {
            get { return _websiteName; }

            set { _websiteName = value; }
        }

        private string _websiteNameForList;

        public string WebsiteNameForList
        {
            get { return _websiteNameForList; }
        }

        [LocalizedRequired("database", "JS5")]
        public string InstanceName { get; set; }

        private int _serverRoleId;

        public int ServerRoleId
        {
            get { return _serverRoleId; }

            set { _serverRoleId = value; }
        }

        private int _dataFileSize;

        public int DataFileSize
        {
            get { return _dataFileSize; }

            set { _dataFileSize = value; }
        }

        private int _logFileSize;

        public int LogFileSize
        {
            get { return _logFileSize; }

            set { _logFileSize = value; }
        }

        private int _cResourceId;

        public int CResourceId
        {
            get { return _cResourceId; }

            set { _cResourceId = value; }
        }

        private int _dbUserId;

        public int DatabaseUserId
        {
            get { return _dbUserId; }

            set { _dbUserId = value; }
        }

        private string _displayDatabaseType;

        public string DisplayDatabaseType
        {
            get { return _displayDatabaseType; }
        }

        /// <summary>
        /// Starts as true, so a new model has the dashboard flag set unless a caller clears it.
        /// </summary>
        private bool _webSiteDashBoard = true;

        public bool WebSiteDashBoard
        {
            get { return _webSiteDashBoard; }

            set { _webSiteDashBoard = value; }
        }

        private List<string> _dbUserList;

        public List<string> DatabaseUserList
        {
            get { return _dbUserList; }

            set { _dbUserList = value; }
        }

        private decimal _diskSpaceUsage;

        public decimal DiskSpaceUsage
        {
            get { return _diskSpaceUsage; }

            set { _diskSpaceUsage = value; }
        }

        /// <summary>
        /// When Json.NET serializes this model and ServerName is null, this property is left out of
        /// the output instead of being written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ServerName { get; set; }

        public string DatabasePrefix { get; set; }

        /// <summary>
        /// The condition compares CreateDbUser against the text "True", the string form of a true
        /// bool. The user name is demanded only when the user is to be created.
        /// </summary>
        [RequiredIf("CreateDbUser", Operator.EqualTo, "True", "database-users", "JS10")]
        public string DbUserName { get; set; }

        [RequiredIf("CreateDbUser", Operator.EqualTo, "True", "add-user", "JS2")]
        [AllowHtml]
        [UIHint("Password")]
        public string DbUserPassword { set; get; }

        /// <summary>
        /// There are two checks here. The value must equal DbUserPassword, or the "JS3" message is
        /// shown. It is also required only when CreateDbUser is true. Because both attributes
        /// apply, an empty confirmation next to an empty password can still fail when a user is
        /// being created.
        /// </summary>
        [EqualTo("DbUserPassword", "add-user", "JS3")]
        [RequiredIf("CreateDbUser", Operator.EqualTo, "True", "add-user", "JS15")]
        [AllowHtml]
        [UIHint("Password")]
        public string ConfirmPassword { get; set; }

        public string DatabaseUserPrefix { get; set; }

        /// <summary>
        /// Defaults to true, so a freshly built model requires user credentials until a caller or
        /// the posted form sets it to false.
        /// </summary>
        public bool CreateDbUser { get; set; } = true;

        public bool IsAccessDenied
        {
            get { return true; }
        }

        /// <summary>The SQL server the database runs on.</summary>
        public string Server { get => ServerName; set => ServerName = value; }
        public int ServerId { get; set; }
        /// <summary>The database's kind: its provider (MSSQL or MySQL).</summary>
        public string Type { get => Provider; set => Provider = value; }
        public string Username { get; set; }
        /// <summary>
        /// AllowHtml lets this password pass MVC request validation even when it contains markup
        /// characters.
        /// </summary>
        [AllowHtml]
        public string Password { get; set; }
        public InputTypes PwdInputType { get; set; }
        public string Website { get => WebsiteName; set => WebsiteName = value; }
        public decimal SizeUsed { get; set; }
        public decimal SizeAllocated { get; set; }
        public decimal BackupSize { get; set; }
        public int TotalTables { get; set; }
        /// <summary>
        /// Both flags start as true for a new model.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public bool IsConfigured { get; set; } = true;
        /// <summary>Where the page goes once the database is saved (empty: it answers as JSON).</summary>
        public string CallBack { get; set; }

        #endregion

        #region Constructors

        public DatabaseModel()
        {
        }

        #endregion
    }
}
