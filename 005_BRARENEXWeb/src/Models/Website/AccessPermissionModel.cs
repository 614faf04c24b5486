/*
 * Holds one website's access-permission and logging settings as plain get/set properties on top of
 * TemplateModel. No property validates or depends on another, so any combination of flags can be
 * set.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Website
{
    public class AccessPermissionModel : TemplateModel
    {
        #region Properties

        public int WebsiteId { get; set; }

        public string ServerType { get; set; }

        public bool AllowAnonymous { get; set; }

        public bool IntegratedWindowsAuthentication { get; set; }

        public bool AccessPermissions { get; set; }

        public bool EnableLogging { get; set; }

        public bool ScriptPermission { get; set; }

        public bool ExecPermission { get; set; }

        /// <summary>
        /// This string sits beside the boolean flags, and nothing here keeps it consistent with
        /// ExecPermission.
        /// </summary>
        public string ExecutePermissions { get; set; }

        public bool ReadPermission { get; set; }

        public bool WritePermission { get; set; }

        public bool HandlerReadPermission { get; set; }

        #endregion
    }
}
