/*
 * View model for one database's connection details, derived from TemplateModel: id, provider,
 * name, instance, user name, password and a list of user names. Type and Username are aliases that
 * read and write the same backing fields as Provider and DatabaseUserName, so setting either name
 * changes both. Server is a separate auto-property with no link to those fields.
 */
#region References

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

#endregion

namespace BRARENEX.Web.Models.Databases
{
    public class DatabaseConnectivityModel : TemplateModel
    {
        #region Properties

        private int _databaseId;

        public int DatabaseId
        {
            get { return _databaseId; }

            set { _databaseId = value; }
        }

        private string _provider;

        public string Provider
        {
            get { return _provider; }

            set { _provider = value; }
        }

        private string _dbName;

        public string DatabaseName
        {
            get { return _dbName; }
            set { _dbName = value; }
        }

        private string _dbUserName;

        public string DatabaseUserName
        {
            get { return _dbUserName; }

            set { _dbUserName = value; }
        }
        /// <summary>
        /// This is the only field here with validation. The localized required check reads its
        /// message from the "add-user" resources, and AllowHtml lets MVC accept passwords that
        /// contain characters such as '&lt;'.
        /// </summary>
        [LocalizedRequired("add-user", "JS2")]
        [UIHint("Password")]
        [AllowHtml]
        public string DatabaseUserPassword { get; set; }

        private List<string> _dbUserList;

        public List<string> DatabaseUserList
        {
            get { return _dbUserList; }

            set { _dbUserList = value; }
        }

        private string _instanceName;

        public string InstanceName
        {
            get { return _instanceName; }

            set { _instanceName = value; }
        }

        /// <summary>
        /// Alias of Provider. Setting Type to "mysql" makes Provider read "mysql", and the reverse
        /// also holds.
        /// </summary>
        public string Type { get => Provider; set => Provider = value; }
        public string Server { get; set; }
        public string Username { get => DatabaseUserName; set => DatabaseUserName = value; }

        #endregion

        #region Constructors

        public DatabaseConnectivityModel()
        {
        }

        #endregion
    }
}
