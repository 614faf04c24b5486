/*
 * Exposes create, read, update and delete of log rotation settings over HTTP, all on the single
 * log-rotation path and told apart only by HTTP verb. Each action forwards to the log rotation
 * transaction and wraps its result with the base controller's CreateResponseMessage. Writes stamp
 * the caller's ApiUserId from the base controller before the call, so the transaction receives the
 * id of the requesting user rather than anything sent by the client.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.LogRotation;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Controllers;


namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("log-rotation")]
    [ValidateRights]
    public class LogRotationsController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly ILogRotationTransaction _logRotationTransaction;
        private readonly IUserTransaction _userTransaction;

        public LogRotationsController(ILogRotationTransaction logRotationTransaction, IUserPermissionsTransaction userPermTransaction, IUserTransaction userTransaction)
        {
            _logRotationTransaction = logRotationTransaction;
            _userPermTransaction = userPermTransaction;
            _userTransaction = userTransaction;
        }


        [HttpPost]
        [Route("")]
        [ValidateModel]
        [Audit("LogRotations", "AddLogRotation", "", "")]
        public HttpResponseMessage AddLogRotation(LogRotationDto input)
        {
            // Overwrites any ApiUserId supplied in the request body, so the value the transaction
            // sees always comes from the base controller.
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(_logRotationTransaction.AddLogRotation(input));
        }

        [HttpGet]
        [Route("")]
        [Audit("LogRotation", "GetLogRotationDetail", "platForm", "")]
        public HttpResponseMessage GetLogRotationDetail(string platForm)
        {
            // platForm is a simple type with no route segment, so Web API binds it from the query
            // string, e.g. GET log-rotation?platForm=x; when the parameter is absent it arrives as
            // null and is passed on unchanged.
            return CreateResponseMessage(_logRotationTransaction.GetLogRotationSettings(platForm));

        }
        [HttpPut]
        [Route("")]
        [ValidateModel]
        [Audit("LogRotation", "UpdateLogRotation", "", "")]
        public HttpResponseMessage UpdateLogRotation(LogRotationDto input)
        {
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(_logRotationTransaction.UpdateLogRotation(input));
        }
        [HttpDelete]
        [Route("")]
        [Audit("LogRotation", "DeleteLogRotation", "", "")]
        public HttpResponseMessage DeleteLogRotation(string platForm)
        {
            // There is no body DTO on delete to carry the user id, so it is passed as a separate
            // argument alongside the platform.
            return CreateResponseMessage(_logRotationTransaction.DeleteLogRotation(ApiUserId, platForm));
        }




    }
}
