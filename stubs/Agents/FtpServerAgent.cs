// The FTP server agent of the stand-in (see Program.cs). Nothing in the code base creates FTP sites
// through an agent, so the stand-in's FTP server serves none: it lists what it holds, which is nothing.
using System.Collections.Generic;
using BRARENEX.Common.Provisioning.Dtos.FtpServer;

namespace Agents
{
    /// <summary>FTP sites of the FTP server.</summary>
    public class FtpServerAgent
    {
        readonly List<FtpSitePDto> _sites = new List<FtpSitePDto>();

        public FtpSitesPDto GetFtpSites(FtpSitePDto ftpSite) => new FtpSitesPDto { Sites = _sites.FindAll(x => string.IsNullOrEmpty(ftpSite?.FtpServerType) || x.FtpServerType == ftpSite.FtpServerType) };
    }
}
