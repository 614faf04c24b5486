using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;
using BRARENEX.Workflow.Apis.Helper;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    /// <summary>
    /// Turns an exception that escapes an action (or its action filters) into a 500 answer carrying a
    /// StatusDto with the exception's message (400 for an ApiException of the caller's mistake or an
    /// InvalidModelException, 403 for a ForbiddenRequestException), and logs it.
    /// </summary>
    public class UnhandledExceptionAttribute : ExceptionFilterAttribute
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetLogger("BRARENEX.Workflow.Apis");

        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            var exception = actionExecutedContext.Exception;
            Log.Error(exception, actionExecutedContext.Request.RequestUri + " : " + exception.Message);
            // The error log (error-logs) lists what the API hit, under the caller's id.
            new Transactions.ErrorLogTransaction(nameof(UnhandledExceptionAttribute)).LogException(new ErrorLogDto
            {
                Source = actionExecutedContext.Request.Method + " " + actionExecutedContext.Request.RequestUri.AbsolutePath,
                Message = exception.Message,
                Details = exception.ToString(),
                UserId = actionExecutedContext.Request.GetApiUser()?.UserId ?? 0
            });
            var status = exception is BRARENEX.Common.Validation.Exceptions.ForbiddenRequestException ? HttpStatusCode.Forbidden
                : (exception as Exceptions.ApiException)?.IsClientError == true || exception is BRARENEX.Common.Validation.Exceptions.InvalidModelException ? HttpStatusCode.BadRequest
                : HttpStatusCode.InternalServerError;
            actionExecutedContext.Response = actionExecutedContext.Request.CreateResponse(status, new StatusDto
            {
                Code = ((int)status).ToString(),
                Success = false,
                Message = exception.Message
            });
        }
    }
}
