/*
 * Forwards FTP site and FTP user requests to a remote FtpServerService client. ConnectTo is the
 * only place the client is assigned, and every other method calls through it directly, so calling
 * any of them before ConnectTo throws NullReferenceException. No method catches an exception or
 * changes a result, so both reach the caller exactly as the client produces them. Dispose hands
 * the client to AgentConnection.Release.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.FtpServer;
using BRARENEX.Provisioning.Endpoints.FtpServerService;
using BRARENEX.Provisioning.Endpoints.Interfaces;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// FTP server endpoint for a Windows FTP server: each operation calls the agent's IFtpServerService.
    /// </summary>
    public class WinFtpServerEndpoint : IFtpServerEndpoint, IDisposable
    {
        /// <summary>
        /// Starts null, is set only in ConnectTo, and is not cleared by Dispose.
        /// </summary>
        FtpServerServiceClient _client;

        /// <summary>
        /// Opens the client to the agent at the address in serviceDetail, replacing a faulted or
        /// closed one.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // If NeedsNew returns false, the existing client is kept even when serviceDetail now
            // gives another address. The "FtpServerService" string goes to Address together with
            // serviceDetail to build the address.
            if (AgentConnection.NeedsNew(_client))
                _client = new FtpServerServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "FtpServerService"));
        }

        public FtpSitesPDto GetFtpSites(FtpSitePDto ftpSite)
        {
            return _client.GetFtpSites(ftpSite);
        }

        public StatusPDto CreateFtpUser(FtpUserPDto ftpUser)
        {
            return _client.CreateFtpUser(ftpUser);
        }

        public FtpUsersPDto GetFtpUsers(FtpUserPDto ftpUser)
        {
            return _client.GetFtpUsers(ftpUser);
        }

        public StatusPDto UpdateFtpUserStatus(FtpUserPDto ftpUser)
        {
            return _client.UpdateFtpUserStatus(ftpUser);
        }

        public StatusPDto ChangeFtpUserPassword(FtpUserPDto ftpUser)
        {
            return _client.ChangeFtpUserPassword(ftpUser);
        }

        public StatusPDto UpdateFtpUserPermission(FtpUserPDto ftpUser)
        {
            return _client.UpdateFtpUserPermission(ftpUser);
        }

        public StatusPDto DeleteFtpUser(FtpUserPDto ftpUser)
        {
            return _client.DeleteFtpUser(ftpUser);
        }

        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
