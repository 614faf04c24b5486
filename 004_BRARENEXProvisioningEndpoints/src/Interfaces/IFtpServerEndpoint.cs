using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.FtpServer;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Contract for a connector to an FTP server, handed out by the API's IEndpointsTransaction: the
    /// FTP sites it serves.
    /// </summary>
    public interface IFtpServerEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
        FtpSitesPDto GetFtpSites(FtpSitePDto ftpSite);
    }
}
