/*
 * Serves debug-log configuration and log file contents over HTTP under the debug-logs prefix.
 * Every action hands straight to the injected logging transaction and turns its outcome into a
 * response. The two reads treat a non-empty ErrorMessage on the returned dto as failure and send
 * that text with status 500; otherwise they send the whole dto with 200. The two writes get only a
 * bool back, so they answer with either an empty 200 body or a fixed error string from the Errors
 * resources with 500. Each route also has a form ending in a server IP segment, and when that
 * segment is absent the parameter defaults to an empty string and is passed on unchanged. The
 * class-level ValidateRights attribute covers every action.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helper;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Logging;
using BRARENEX.Workflow.Apis.Resources.Logging;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Handles any management of logging configurations.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("debug-logs")]
    public class LoggingController : ApiController
    {
        // Holds a reference to the logging transaction.
        private readonly ILoggingTransaction _loggingTransaction;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loggingTransaction">Reference to the logging transaction object.</param>
        public LoggingController(ILoggingTransaction loggingTransaction)
        {
            // All four actions go through this one transaction, and the controller keeps no other
            // state. Nothing here checks for null, so a missing instance would only surface as an
            // exception on the first action call.
            _loggingTransaction = loggingTransaction;
        }

        /// <summary>
        /// Gets all relevant logging configuration values to be displayed on the screen.
        /// </summary>
        [HttpGet]
        [Route("")]
        [Route("{serverIp}")]
        public HttpResponseMessage GetLoggingValues(string serverIp = "")
        {
            // Retrieve the logging values dto.
            LoggingValuesDto loggingDto = _loggingTransaction.GetLoggingValues(serverIp);
            
            // Return the response.
            return !string.IsNullOrEmpty(loggingDto.ErrorMessage)
                ? Request.BuildResponse(HttpStatusCode.InternalServerError, loggingDto.ErrorMessage)
                : Request.BuildResponse(HttpStatusCode.OK, loggingDto);
        }

        /// <summary>
        /// Sets all the logging configuration values to be saved.
        /// </summary>
        [HttpPut]
        [Route("")]
        [Route("{serverIp}")]
        public HttpResponseMessage SetLoggingValues(LoggingValuesDto loggingDto)
        {
            // Save the logging values dto.
            bool success = _loggingTransaction.SetLoggingValues(loggingDto);
            
            // Return the response.
            return success
                ? Request.BuildResponse(HttpStatusCode.OK, string.Empty)
                : Request.BuildResponse(HttpStatusCode.InternalServerError, Errors.errUpdateLogConfigSettings);
        }

        /// <summary>
        /// Retrieves and returns the content of the file specified.
        /// </summary>
        [HttpGet]
        [Route("{logFileName}/logfile")]
        [Route("{logFileName}/logfile/{serverIp}")]
        public HttpResponseMessage GetLogFileContent(string logFileName, string serverIp = "")
        {
            // Retrieve the log file content dto object.
            LogFileContentDto logFileContentDto = _loggingTransaction.GetLogFileContent(logFileName, serverIp);

            // Return the response.
            return !string.IsNullOrEmpty(logFileContentDto.ErrorMessage)
                ? Request.BuildResponse(HttpStatusCode.InternalServerError, logFileContentDto.ErrorMessage)
                : Request.BuildResponse(HttpStatusCode.OK, logFileContentDto);
        }

        /// <summary>
        /// Deletes the content of the file specified.
        /// </summary>
        [HttpDelete]
        [Route("{logFileName}/logfile")]
        [Route("{logFileName}/logfile/{serverIp}")]
        public HttpResponseMessage DeleteFileContent(string logFileName, string serverIp = "")
        {
            // Delete the log file content.
            bool success = _loggingTransaction.DeleteLogContents(logFileName, serverIp);

            // Return the response.
            return success
                ? Request.BuildResponse(HttpStatusCode.OK, string.Empty)
                : Request.BuildResponse(HttpStatusCode.InternalServerError, Errors.errDeleteLogFileContents);
        }
    }
}
