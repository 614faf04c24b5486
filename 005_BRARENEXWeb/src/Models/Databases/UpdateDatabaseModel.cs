/*
 * Carries the fields posted for a database update: id, type, owner, file sizes, resource id, and a
 * user change made of the current name, a new name, a password and the UserOption flag. Password
 * accepts markup characters through AllowHtml, and WebSiteDashBoard defaults to true.
 */
#region References

using BRARENEX.Web.Models.Shared;

#endregion

namespace BRARENEX.Web.Models.Databases
{
    public class UpdateDatabaseModel : TemplateModel
    {
        #region Properties

        public int DatabaseId { get; set; }
        public string Type { get; set; }
        public string Username { get; set; }
        public string NewUserName { get; set; }
        [System.Web.Mvc.AllowHtml]
        public string Password { get; set; }
        public bool UserOption { get; set; }

        public int OwnerId { get; set; }

        public int DataFileSize { get; set; }

        public int LogFileSize { get; set; }

        public int CResourceId { get; set; }

        public bool WebSiteDashBoard { get; set; } = true;

        #endregion
    }
}
