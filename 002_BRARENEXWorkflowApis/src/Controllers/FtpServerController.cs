/*
 * Serves a server's FTP site list: the one GET action passes the query-string filter to the FTP
 * transaction and wraps its result with the inherited CreateResponseMessage.
 */
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.FtpServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("ftp-server")]
    public class FtpServerController : BaseController
    {
        private readonly IFtpServerTransaction _ftpServerTransaction;

        /// <summary>
        /// Constructor for intializing
        /// </summary>
        public FtpServerController(IFtpServerTransaction ftpServerTransaction)
        {
            _ftpServerTransaction = ftpServerTransaction;
        }

        #region API Methods

        /// <summary>
        /// Get the FTP Sites for the Server
        /// </summary>
        /// <param name="ftpSiteDto"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("sites", Name = "GetServerFtpSites")]
        public HttpResponseMessage GetServerFtpSites([FromUri] FtpSiteDto ftpSiteDto)
        {
            // Web API leaves a [FromUri] complex parameter null when the query string carries none
            // of its values, so an empty FtpSiteDto is substituted. Unlike the other controllers,
            // this action makes no IsValidated call and relies on ValidateRights alone.
            return CreateResponseMessage(_ftpServerTransaction.GetFtpSiteList(ftpSiteDto ?? new FtpSiteDto()));
        }

  #endregion
    }
}
