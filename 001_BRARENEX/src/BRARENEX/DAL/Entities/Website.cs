using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class Website : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string DomainName { get; set; }
        public int OwnerId { get; set; }
        public int ServerId { get; set; }
        public int ServerRoleId { get; set; }
        public string IpAddress { get; set; }
        public string Path { get; set; }
        public string SystemUserName { get; set; }
        public string SysUserPassword { get; set; }
        public string State { get; set; }
        public int StatusId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool LogicallyDeleted { get; set; }
        public string Notes { get; set; }
        public int? WebsiteTagId { get; set; }

        // The names the file manager (WebsiteIOController) reads: the owner, the website's folder
        // (with its separator, so that the website's own paths are appended to it), the site's name
        // on the web server, and its system (IIS) user.
        public int ApiUserId => OwnerId;
        public string DirectoryPhysicalPath => string.IsNullOrEmpty(Path) ? Path : Path.TrimEnd('/', '\\') + "/";
        public string ApplicationPath => DomainName;
        public WebsiteIisUser IISUser => string.IsNullOrEmpty(SystemUserName) ? null : new WebsiteIisUser { UserName = SystemUserName, ApiUserId = OwnerId };
    }

    /// <summary>The system user a website runs as on its web server, of the website's owner.</summary>
    public class WebsiteIisUser
    {
        public string UserName { get; set; }
        public int ApiUserId { get; set; }
    }
}
