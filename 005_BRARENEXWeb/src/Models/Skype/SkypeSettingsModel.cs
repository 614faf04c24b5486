#region Imports
using System.Web.Mvc;
using BRARENEX.Common;
using BRARENEX.Web.Models.Shared;
#endregion Imports

namespace BRARENEX.Web.Models.Skype
{
    /// <summary>
    /// Connection and directory account settings for the communications server; none of the fields
    /// are validated here.
    /// </summary>
    public class SkypeSettingsModel : TemplateModel
    {
        #region Constructors
        public SkypeSettingsModel()
        { }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// NOTE: Important this will be the installing server. It should be
        /// one in the rolled you are expecting.
        /// </summary>
        public string ServerIp { get; set; }
	    public string DomainController { get; set; }
        public string ADAdmin { get; set; }
        /// <summary>
        /// Held as plain strings; avoid echoing these back into rendered views.
        /// </summary>
        public string ADPassword { get; set; }
        public string ParentOU { get; set; }
        public string HostName { get; set; }
        public string AdminUserName { get; set; }
        public string AdminUserPassword { get; set; }
        /// <summary>
        /// Expected to match a PoolName from SkypeRegistrarPoolListModel.
        /// </summary>
        public string UserRegistrarPool { get; set; }
        public string SkypeServerType { get; set; }
        #endregion Properties
    }
}
