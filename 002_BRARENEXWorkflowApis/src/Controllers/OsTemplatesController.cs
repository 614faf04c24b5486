/*
 * Serves HTTP endpoints under the virtualization prefix to list, add, read, update and delete OS
 * templates. Every action hands its input to the injected IOsTemplatesTransaction and returns 200
 * OK with either that call's result or a fixed resource message. Rights checks, model validation
 * and auditing come from attributes rather than from code in the actions.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;

using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("virtualization")]
    [ValidateRights]
    public class OsTemplatesController : BaseController
    {
        #region Fields
        private readonly IOsTemplatesTransaction _osTemplatesTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IVirtualizationServerTransaction _vmServerTransaction;
        #endregion

        #region Constructors
        /// <summary>
        /// The virtualization server dependency is optional and defaults to null, so the controller
        /// can be built with two arguments, and _vmServerTransaction then holds null.
        /// </summary>
        public OsTemplatesController(IOsTemplatesTransaction osTemplatesTransaction, IUserPermissionsTransaction userPermTransaction, IVirtualizationServerTransaction virtualizationServerTransaction = null)
        {
            _osTemplatesTransaction = osTemplatesTransaction;
            _userPermTransaction = userPermTransaction;
            _vmServerTransaction = virtualizationServerTransaction;
        }
        #endregion

        #region Main
        /// <summary>
        /// The search DTO is bound from the query string, and this action has no ValidateModel,
        /// unlike the write actions.
        /// </summary>
        [Route("os-templates")]
        [HttpGet]
        public HttpResponseMessage GetAllOsTemplates([FromUri] VmOsTemplateSearchDto searchDto)
        {
            var output = _osTemplatesTransaction.GetAllOsTemplates(searchDto);
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }

        /// <summary>
        /// Add and update share the audit name "AddUpdateOsTemplate", so audit entries from the two
        /// actions carry the same name.
        /// </summary>
        [Route("os-templates")]
        [HttpPost]
        [Audit(AuditAction.Virtualization, "AddUpdateOsTemplate", "", "input.DisplayName")]
        [ValidateModel]
        public HttpResponseMessage AddOsTemplate(VmOsTemplateDto input)
        {
            _osTemplatesTransaction.AddOsTemplate(input);

            var output = new CommonResponse { Message = Resources.Messages.OsTemplateAdded };
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }

        /// <summary>
        /// The min(1) constraint keeps ids below 1 from matching, so PUT os-templates/0 never
        /// reaches this action.
        /// </summary>
        [Route("os-templates/{osTemplateId:int:min(1)}")]
        [Audit(AuditAction.Virtualization, "AddUpdateOsTemplate", "", "input.DisplayName")]
        [ValidateModel]
        [HttpPut]
        public HttpResponseMessage UpdateOsTemplate(int osTemplateId, VmOsTemplateDto input)
        {
            // The update runs before the message is created, so a failing call ends the request
            // without the OsTemplateUpdated response.
            _osTemplatesTransaction.UpdateOsTemplate(osTemplateId, input);

            var output = new CommonResponse { Message = Resources.Messages.OsTemplateUpdated };
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }

        /// <summary>
        /// The route name lets a template's detail URL be generated by name.
        /// </summary>
        [Route("os-templates/{osTemplateId:int:min(1)}", Name = "GetOsTemplateDetails")]
        [HttpGet]
        public HttpResponseMessage GetOsTemplateDetails(int osTemplateId)
        {
            var output = _osTemplatesTransaction.GetOsTemplateDetails(osTemplateId);
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }

        /// <summary>
        /// Unlike add and update, delete passes "osTemplateId" as its audit id argument.
        /// </summary>
        [Route("os-templates/{osTemplateId:int:min(1)}")]
        [Audit(AuditAction.Virtualization, "DeleteOsTemplate", "osTemplateId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteOsTemplate(int osTemplateId)
        {
            _osTemplatesTransaction.DeleteOsTemplate(osTemplateId);

            var output = new CommonResponse { Message = Resources.Messages.OsTemplateDeleted };
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }
        #endregion
    }
}
