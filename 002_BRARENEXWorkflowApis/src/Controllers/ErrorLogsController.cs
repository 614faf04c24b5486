namespace BRARENEX.Workflow.Apis.Controllers
{
    #region Using Directives

    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;

    using Attributes.Filters;
    using Models.Shared;
    using Transactions.Interfaces;

    #endregion

    /// <summary>
    /// A controller for handling error logs related requests.
    /// </summary>
    [RoutePrefix("error-logs")]
    [ValidateRights]
    public class ErrorLogsController : BaseController
    {
        #region Private Members

        /// <summary>
        /// Variable to hold an object of type IErrorLogTransaction
        /// </summary>
        private readonly IErrorLogTransaction _errorLogTransaction;

        /// <summary>
        /// Variable to hold an object of type IUserPermissionsTransaction.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor to inject the dependencies to this controller.
        /// </summary>
        /// <param name="errorLogTransaction">Instance of IErrorLogTransaction to use.</param>
        /// <param name="userPermTransaction">Instance of IUserPermissionsTransaction to use.</param>
        public ErrorLogsController(IErrorLogTransaction errorLogTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            // The permissions transaction is stored but not called by the actions in this
            // controller.
            _errorLogTransaction = errorLogTransaction;
            _userPermTransaction = userPermTransaction;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns detail of error log.
        /// </summary>        
        /// <param name="errorLogId">ID of the error log record to retrieve.</param>
        /// <returns>Returns detail of error log by its ID.</returns>
        [Route("{errorLogId:int:min(1)}")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetErrorLogDetail(int errorLogId)
        {
            // This returns 404 for a missing or hidden log, whereas the composite resource
            // controller answers the same case with 409.
            var errorLog = _errorLogTransaction.GetErrorLogDetail(ApiUser, errorLogId);

            // If null is returned from transaction, that means provided error log is not found or user doesn't have rights to view it.
            return errorLog == null
                ? Request.CreateResponse(HttpStatusCode.NotFound)
                : Request.CreateResponse(HttpStatusCode.OK, errorLog);
        }

        /// <summary>
        /// Returns list of all error logs with pagination.
        /// </summary>
        /// <param name="input">Instance of ErrorLog search object which contains the properties needed to search records.</param>
        /// <returns>Returns list of all error logs with pagination</returns>
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllErrorLogs([FromUri] ErrorLogSearchDto input)
        {
            // Paging and filter values come from the query string; the result is always returned
            // with 200, whatever the transaction yields.
            return Request.CreateResponse(HttpStatusCode.OK, _errorLogTransaction.GetAllErrorLogs(ApiUser, input));
        }

        /// <summary>
        /// Deletes record of exception logs
        /// </summary>
        /// <returns>Returns 200 if record deletion returns true, else returns 409.</returns>
        [Route]
        [HttpDelete]
        [Audit("ErrorLogs", "DeleteExceptionLog", "", "")]
        public HttpResponseMessage DeleteExceptionLog()
        {
            // No id is taken, so one call covers whatever the transaction deletes for this user
            // rather than a single record.
            var isDeleted = _errorLogTransaction.DeleteExceptionLog(ApiUser);

            // A false result is reported as 409 rather than 404, so an empty log and a failed
            // delete look the same to the client.
            return isDeleted
                ? Request.CreateResponse(HttpStatusCode.OK)
                : Request.CreateResponse(HttpStatusCode.Conflict);
        }

        #endregion
    }
}
