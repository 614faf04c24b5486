using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Results;
using BRARENEX.Common.Logging;

namespace BRARENEX.Workflow.Apis.Helpers
{
    /// <summary>
    /// An error answer of the API layer: the status with a body holding the title and the message
    /// (a comma-joined list of message keys for a refused validation); the log message and the
    /// exception, when given, go to the log.
    /// </summary>
    public static class HttpExceptionResult
    {
        public static IHttpActionResult BadRequest(HttpRequestMessage request, string title, string message, string logMessage = null, Exception exception = null) =>
            Error(request, HttpStatusCode.BadRequest, title, message, logMessage, exception);

        public static IHttpActionResult NotFound(HttpRequestMessage request, string title, string message) =>
            Error(request, HttpStatusCode.NotFound, title, message, null, null);

        private static IHttpActionResult Error(HttpRequestMessage request, HttpStatusCode status, string title, string message, string logMessage, Exception exception)
        {
            if (logMessage != null)
            {
                Log.Error(logMessage, exception);
            }
            return new ResponseMessageResult(request.CreateResponse(status, new { Title = title, Message = message }));
        }
    }
}
