/*
 * Serves read-only audit log endpoints under the audit-logs prefix by passing each request to the
 * injected audit log transaction and wrapping its result in an HTTP response. The list route binds
 * its search filter from the query string. The detail route answers 404 when nothing is found. The
 * three report routes differ only in the period text they pass to one shared helper, which answers
 * 200 or 400 from the report's Success flag.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using AutoMapper;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("audit-logs")]
    [ValidateRights] // Only logged-in users with rights can do anything here!!
    public class AuditLogsController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        private readonly IAuditLogTransaction _auditTransaction;

        public AuditLogsController(IAuditLogTransaction auditTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            _auditTransaction = auditTransaction;
            _userPermissionsTransaction = userPermTransaction;
        }

        #region Read

        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllAuditLogs([FromUri] AuditLogSearchDto searchDto)
        {
            return Request.CreateResponse(HttpStatusCode.OK, _auditTransaction.GetAllAuditLogs(searchDto));
        }

        /// <summary>
        /// The route constraint stops ids below 1 from matching this route, so the transaction only
        /// ever receives positive ids.
        /// </summary>
        [Route("{auditLogId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetAuditLogDetail(int auditLogId)
        {
            var auditLog = _auditTransaction.GetAuditLogDetail(auditLogId);
            // A missing log gives 404 with a StatusDto whose Code is the status number as text,
            // "404".
            return auditLog == null ? Request.CreateResponse(HttpStatusCode.NotFound, new StatusDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "audit log not found" })
                : Request.CreateResponse(HttpStatusCode.OK, auditLog);
        }

        [HttpGet]
        [Route("{actionName}/daily-created")]
        public HttpResponseMessage GetDailyActivityObjectReport(string actionName)
        {
            return ActivityReport("daily", actionName);
        }

        [HttpGet]
        [Route("{actionName}/monthly-created")]
        public HttpResponseMessage GetMonthlyActivityObjectReport(string actionName)
        {
            return ActivityReport("monthly", actionName);
        }

        [HttpGet]
        [Route("{actionName}/weekly-created")]
        public HttpResponseMessage GetWeeklyActivityObjectReport(string actionName)
        {
            return ActivityReport("weekly", actionName);
        }

        #endregion

        private HttpResponseMessage ActivityReport(string period, string actionName)
        {
            var report = _auditTransaction.GetExchnageAuditLogsReport(period, actionName);
            // The report body is sent either way and only the status differs: Success false gives
            // 400 with the same report object.
            return Request.CreateResponse(report.Success ? HttpStatusCode.OK : HttpStatusCode.BadRequest, report);
        }
    }
}
