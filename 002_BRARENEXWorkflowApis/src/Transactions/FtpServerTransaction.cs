using AutoMapper;
using BRARENEX.Workflow.Apis.Models.FtpServer;
using BRARENEX.Workflow.Apis.Repositories.FtpServer.Interfaces;
using BRARENEX.Workflow.Apis.Services.FloderService.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public class FtpServerTransaction : TransactionBase, IFtpServerTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public FtpSitesDto GetFtpSiteList(FtpSiteDto ftpSiteDto)
        {
            return _ftpServerRepo.GetFtpSiteList(ftpSiteDto);
        }
    }
}
