namespace BRARENEX.Workflow.Apis.Controllers
{
    #region Directives

    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using Attributes.Filters;
    using Models.IO;
    using Transactions.Interfaces;

    #endregion Directives

    [RoutePrefix("io")]
    [ValidateRights]
    public partial class IOController : ApiController
    {
        #region Private Members

        /// <summary>
        /// Variable to hold an object of type IIOTransaction
        /// </summary>
        private readonly IIOTransaction _ioTransaction;

        /// <summary>
        /// Variable to hold an object of type IVirtualizationServerTransaction
        /// </summary>
        private readonly IVirtualizationServerTransaction _virtualizationServerTransaction;

        /// <summary>
        /// Variable to hold an object of type IServersTransaction
        /// </summary>
        private readonly IServersTransaction _serverTransaction;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Constructor to inject the dependencies to this controller.
        /// </summary>
        /// <param name="ioTransaction">Instance of IIOTransaction to use.</param>
        /// <param name="virtualizationServerTransaction">Instance of IVirtualizationServerTransaction to use.</param>
        /// <param name="serversTransaction">Instance of IServersTransaction to use.</param>
        public IOController(IIOTransaction ioTransaction, IVirtualizationServerTransaction virtualizationServerTransaction = null, IServersTransaction serversTransaction = null)
        {
            // Only the IO transaction is used by the actions shown; the other two are stored for
            // the rest of this partial class.
            _ioTransaction = ioTransaction;
            // This class derives from ApiController rather than BaseController, so ApiUser must
            // come from another part of this partial class.
            _virtualizationServerTransaction = virtualizationServerTransaction;
            _serverTransaction = serversTransaction;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Returns list of all files and folders in either a directory or a given path.
        /// </summary>                
        /// <param name="fileFolder">Instance of search object which contains the properties needed to search records.</param>
        /// <returns>Returns list containing all items matching the search criteria.</returns>
        [Route("")]
        [HttpGet]
        public HttpResponseMessage GetAllFilesAndFolders([FromUri] FileFolderSearchDto fileFolder)
        {
            // The search object is bound from the query string without ValidateModel, so missing
            // or bad values reach the transaction as they are.
            return Request.CreateResponse(HttpStatusCode.OK, _ioTransaction.GetAllFilesAndFolders(ApiUser, fileFolder));
        }

        /// <summary>
        /// Returns all system drives and shared folders.
        /// </summary>
        /// <param name="fileFolder">Instance of search object which contains the properties needed to search records.</param>
        /// <returns>Returns all system drives and shared folders.</returns>
        [Route("drives")]
        [HttpGet]
        public HttpResponseMessage GetAllSystemDrives([FromUri] FileFolderSearchDto fileFolder)
        {
            // This uses the same search object type as the file listing, also without
            // ValidateModel, and always answers with 200.
            return Request.CreateResponse(HttpStatusCode.OK, _ioTransaction.GetAllSystemDrives(ApiUser, fileFolder));
        }

        /// <summary>
        /// Checks whether a UNC path can be reached from the given server.
        /// </summary>
        /// <param name="serverId">Authentication Server ID.</param>
        /// <param name="input">Instance of UNC connectivity object.</param>
        /// <returns>Returns 200 if connection is established, else returns 409.</returns>
        [Route("unc/{serverId:int:min(1)}/Connect", Name = "CheckUncConnectivity")]
        [HttpPut]
        public HttpResponseMessage CheckUncConnectivity(int serverId, UncConnectivityDto input)
        {
            // PUT is used so the connection details travel in the body; any false result, whether
            // the path cannot be reached or the check is refused, is reported as 409.
            return _ioTransaction.CheckUncConnectivity(ApiUser, serverId, input) ? Request.CreateResponse(HttpStatusCode.OK) : Request.CreateResponse(HttpStatusCode.Conflict);
        }

        /// <summary>
        /// Checks whether an FTP location can be reached from the given server.
        /// </summary>
        /// <param name="serverId">Authentication Server ID.</param>
        /// <param name="input">Instance of FTP connectivity object.</param>
        /// <returns>Returns 200 if connection is established, else returns 409.</returns>
        [Route("ftp/{serverId:int:min(1)}/Connect", Name = "CheckFtpConnectivity")]
        [HttpPut]
        public HttpResponseMessage CheckFtpConnectivity(int serverId, FtpConnectivityDto input)
        {
            // The server id must be at least 1, as in the UNC check; a false result from the
            // transaction gives 409 and true gives 200 with no body.
            return _ioTransaction.CheckFtpConnectivity(ApiUser, serverId, input) ? Request.CreateResponse(HttpStatusCode.OK) : Request.CreateResponse(HttpStatusCode.Conflict);
        }

        #endregion Public Methods
    }
}
