/*
 * Lists the FTP sites on one server by querying that server's FTP endpoint, after checking that
 * the server id exists in the database.
 */
using AutoMapper;
using BRARENEX.Workflow.Apis.Models.FtpServer;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.FtpServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public class FtpServerTransaction : TransactionBase, IFtpServerTransaction
    {
        /// <summary>
        /// Must be assigned before GetFtpSiteList is called, because it is used with no null check
        /// and no fallback.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public FtpServerTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The FTP sites the FTP server's agent lists; 404 when there is no such server.</summary>
        public FtpSitesDto GetFtpSiteList(FtpSiteDto ftpSiteDto)
        {
            // The check only confirms that a Server row with this id exists. A missing id returns
            // Code 404 without contacting any endpoint.
            if (!new UnitOfWork().Repository<Server>().Any(x => x.Id == ftpSiteDto.ServerId))
            {
                return new FtpSitesDto { Code = "404", Success = false, Message = "FTP server not found" };
            }
            using (var ftpServer = Endpoints.GetFtpEndpoint(ftpSiteDto.ServerId))
            {
                // The requested FtpServerType is sent as the filter. A null Sites list becomes an
                // empty one, so the call still returns Code 200 with no sites.
                var sites = ftpServer.GetFtpSites(new FtpSitePDto { FtpServerType = ftpSiteDto.FtpServerType }).Sites ?? new List<FtpSitePDto>();
                return new FtpSitesDto
                {
                    FtpSites = sites.Select(x => new FtpSiteDto { ServerId = ftpSiteDto.ServerId, FtpServerType = x.FtpServerType, SiteName = x.SiteName, Port = x.Port, PhysicalPath = x.PhysicalPath }).ToList(),
                    Code = "200",
                    Success = true
                };
            }
        }
    }
}
