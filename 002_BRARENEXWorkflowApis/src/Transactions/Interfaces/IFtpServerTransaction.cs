/*
 * Declares listing FTP sites, filtered through an FtpSiteDto.
 */
using BRARENEX.Workflow.Apis.Models.FtpServer;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IFtpServerTransaction
    {
        FtpSitesDto GetFtpSiteList(FtpSiteDto ftpSite);
    }
}
