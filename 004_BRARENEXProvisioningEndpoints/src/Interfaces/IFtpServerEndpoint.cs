using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.FtpServer;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Contract for a connector to an FTP server, handed out by the API's IEndpointsTransaction: the
    /// FTP sites it serves and the FTP users of the websites (by site and user name).
    /// </summary>
    public interface IFtpServerEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
        FtpSitesPDto GetFtpSites(FtpSitePDto ftpSite);
        StatusPDto CreateFtpUser(FtpUserPDto ftpUser);
        FtpUsersPDto GetFtpUsers(FtpUserPDto ftpUser);
        StatusPDto UpdateFtpUserStatus(FtpUserPDto ftpUser);
        StatusPDto ChangeFtpUserPassword(FtpUserPDto ftpUser);
        StatusPDto UpdateFtpUserPermission(FtpUserPDto ftpUser);
        StatusPDto DeleteFtpUser(FtpUserPDto ftpUser);
    }
}
