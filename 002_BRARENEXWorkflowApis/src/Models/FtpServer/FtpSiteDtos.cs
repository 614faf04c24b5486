using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.FtpServer
{
    /// <summary>An FTP site of an FTP server; as the query of ftp-server/sites, the server (and its type) asked about.</summary>
    public class FtpSiteDto
    {
        [NonZero]
        public int ServerId { get; set; }
        public string FtpServerType { get; set; }
        public string SiteName { get; set; }
        public int Port { get; set; }
        public string PhysicalPath { get; set; }
    }

    public class FtpSitesDto : StatusDto
    {
        public IList<FtpSiteDto> FtpSites { get; set; }
    }
}
