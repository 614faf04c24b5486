// The FTP server agent of the stand-in (see Program.cs). Nothing in the code base creates FTP sites
// through an agent, so the stand-in's FTP server serves none: it lists what it holds, which is nothing.
// It keeps the FTP users of the web server's sites (WebServerAgent.cs), by site and user name.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.FtpServer;
using BRARENEX.Common.Provisioning.Dtos.WebServer;

namespace Agents
{
    /// <summary>FTP sites of the FTP server, and the FTP users of the web server's sites.</summary>
    public class FtpServerAgent
    {
        readonly List<FtpSitePDto> _sites = new List<FtpSitePDto>();
        readonly List<FtpUserPDto> _users = new List<FtpUserPDto>();
        readonly WebServerAgent _web;

        public FtpServerAgent(WebServerAgent web)
        {
            _web = web;
        }

        public FtpSitesPDto GetFtpSites(FtpSitePDto ftpSite) => new FtpSitesPDto { Sites = _sites.FindAll(x => string.IsNullOrEmpty(ftpSite?.FtpServerType) || x.FtpServerType == ftpSite.FtpServerType) };

        FtpUserPDto User(FtpUserPDto input) => _users.FirstOrDefault(u => string.Equals(u.SiteName, input?.SiteName, StringComparison.OrdinalIgnoreCase) && string.Equals(u.UserName, input.UserName, StringComparison.OrdinalIgnoreCase));

        /// <summary>A user of a site the web server holds; its home folder is the site's folder unless one is given.</summary>
        public StatusPDto CreateFtpUser(FtpUserPDto ftpUser)
        {
            WebsitePDto site;
            lock (_web) site = _web.WebsiteExists(new WebsiteExistencePDto { SiteName = ftpUser?.SiteName }).Exists ? _web.GetSiteInfo(new WebsitePDto { SiteName = ftpUser.SiteName }) : null;
            if (site == null)
                return Program.Failed("The web site " + ftpUser?.SiteName + " does not exist.");
            if (string.IsNullOrWhiteSpace(ftpUser.UserName) || string.IsNullOrEmpty(ftpUser.Password))
                return Program.Failed("An FTP user needs a name and a password.");
            if (User(ftpUser) != null)
                return Program.Failed("The FTP user " + ftpUser.UserName + " exists.");
            _users.Add(new FtpUserPDto
            {
                SiteName = site.SiteName, UserName = ftpUser.UserName, Password = ftpUser.Password, HomeFolder = ftpUser.HomeFolder ?? site.PhysicalPath,
                Permission = ftpUser.Permission ?? "ReadWrite", IsEnabled = true
            });
            return Program.Succeeded();
        }

        /// <summary>The users of the site, without their passwords.</summary>
        public FtpUsersPDto GetFtpUsers(FtpUserPDto ftpUser) => new FtpUsersPDto
        {
            Users = _users.Where(u => string.Equals(u.SiteName, ftpUser?.SiteName, StringComparison.OrdinalIgnoreCase)).OrderBy(u => u.UserName)
                .Select(u => new FtpUserPDto { SiteName = u.SiteName, UserName = u.UserName, HomeFolder = u.HomeFolder, Permission = u.Permission, IsEnabled = u.IsEnabled }).ToList()
        };

        StatusPDto Change(FtpUserPDto ftpUser, Action<FtpUserPDto> change)
        {
            var user = User(ftpUser);
            if (user == null)
                return Program.Failed("The FTP user " + ftpUser?.UserName + " does not exist.");
            change(user);
            return Program.Succeeded();
        }

        public StatusPDto UpdateFtpUserStatus(FtpUserPDto ftpUser) => Change(ftpUser, u => u.IsEnabled = ftpUser.IsEnabled);

        public StatusPDto ChangeFtpUserPassword(FtpUserPDto ftpUser) =>
            string.IsNullOrEmpty(ftpUser?.Password) ? Program.Failed("An FTP user needs a password.") : Change(ftpUser, u => u.Password = ftpUser.Password);

        public StatusPDto UpdateFtpUserPermission(FtpUserPDto ftpUser) =>
            string.IsNullOrEmpty(ftpUser?.Permission) ? Program.Failed("An FTP user needs a permission.") : Change(ftpUser, u => u.Permission = ftpUser.Permission);

        public StatusPDto DeleteFtpUser(FtpUserPDto ftpUser) => Change(ftpUser, u => _users.Remove(u));
    }
}
