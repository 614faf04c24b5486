using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Constants;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Extensions;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// All actions are gated by the rights filter; the routes mirror the Amazon controller under a
    /// separate prefix.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("msazure/os-templates")]
    public class AzureOsTemplatesController : BaseController
    {
        #region Fields

        /// <summary>
        /// The same transaction type serves both providers; the provider is chosen by which method
        /// is called.
        /// </summary>
        private readonly ICloudOsTemplatesTransaction _cloudOsTemplatesTransaction;
        /// <summary>
        /// Held but not used by any action shown in this controller.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;

        #endregion

        #region Constructor  

        /// <summary>
        /// Both dependencies are supplied by the container for each request.
        /// </summary>
        public AzureOsTemplatesController(ICloudOsTemplatesTransaction cloudOsTemplatesTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            _cloudOsTemplatesTransaction = cloudOsTemplatesTransaction;
            _userPermTransaction = userPermTransaction;
        }

        #endregion

        #region Fetch Azure OS Templates

        /// <summary>
        /// List all Azure OS Templates
        /// </summary>
        /// <param name="input">Search criteria needs to be passed</param>
        /// <returns>List of azure os templates</returns>
        [HttpGet]
        [Route("")]
        public HttpResponseMessage ListAzureOsTemplates([FromUri]CloudOsTemplateSearchDto input)
        {
            //Returning the response
            return CreateResponse(() => _cloudOsTemplatesTransaction.ListAzureOsTemplates(input, ApiUserId));
        }

        #endregion

        #region Add Azure OS Template

        /// <summary>
        /// Add a Azure OS Template
        /// </summary>
        /// <param name="input">Add azure os template input</param>
        /// <returns>result</returns>
        [Audit("Azure", "AddAzureOsTemplate", "", "input.DisplayName")]
        [HttpPost]
        [ValidateModel]
        [Route("")]
        public HttpResponseMessage AddAzureOsTemplate(CloudOsTemplateDto input)
        {
            // Errors from the add surface through CreateResponse; the success code is only built
            // after it returns.
            return CreateResponse(() =>
            {
                //Create azure os template
                _cloudOsTemplatesTransaction.AddAzureOsTemplate(input, ApiUserId);

                // Returns a fixed success code, not the new template or its id.
                return CreateResponse(HttpStatusCode.OK, GlobalConstants.ApiReturnCodes._200Success);
            });
        }

        #endregion

        #region Update Azure Os Template


        /// <summary>
        /// Update Azure OS Template
        /// </summary>
        /// <param name="cloudOsTemplateId">cloud os template id</param>
        /// <param name="input">input parameter to edit azure os template</param>
        /// <returns>result</returns>
        [Audit("Azure", "UpdateAzureOsTemplate", "", "input.DisplayName")]
        [ValidateModel]
        [Route("{cloudOsTemplateId:int:min(1)}")]
        [HttpPut]
        public HttpResponseMessage UpdateAzureOsTemplate(int cloudOsTemplateId, CloudOsTemplateDto input)
        {
            // Unlike the Amazon update, the audit attribute here passes an empty id argument, so
            // the audit entry for this update carries only the display name.
            return CreateResponse(() =>
            {
                //Update azure os template
                _cloudOsTemplatesTransaction.UpdateAzureOsTemplate(cloudOsTemplateId, input, ApiUserId);

                // A fixed success code is returned; callers read the template back through the
                // details route.
                return CreateResponse(HttpStatusCode.OK, GlobalConstants.ApiReturnCodes._200Success);
            });
        }

        #endregion

        #region Get Details of Azure OS Template

        /// <summary>
        /// Get details of azure os template
        /// </summary>
        /// <param name="cloudOsTemplateId">cloud os template id</param>
        /// <returns>Azure Os Template Details</returns>
        [Route("{cloudOsTemplateId:int:min(1)}", Name = "GetAzureOsTemplateDetails")]
        [HttpGet]
        public HttpResponseMessage GetAzureOsTemplateDetails(int cloudOsTemplateId)
        {
            // The id is limited to 1 or more by the route constraint before it gets here.
            return CreateResponse(() => _cloudOsTemplatesTransaction.GetAzureOsTemplateDetails(cloudOsTemplateId, ApiUserId));
        }

        #endregion

        #region Delete Azure OS Template

        /// <summary>
        /// Delete Azure OS Template
        /// </summary>
        /// <param name="cloudOsTemplateId">Cloud OS Template Id</param>
        /// <returns>Result</returns>
        [Audit("Azure", "DeleteAzureOsTemplate", "cloudOsTemplateId", "")]
        [HttpDelete]
        [Route("{cloudOsTemplateId:int:min(1)}")]
        public HttpResponseMessage DeleteAzureOsTemplate(int cloudOsTemplateId)
        {
            // The delete is audited by id only, because there is no body to supply a name.
            return CreateResponse(() =>
            {
                _cloudOsTemplatesTransaction.DeleteAzureOsTemplate(cloudOsTemplateId, ApiUserId);

                // Reached only when the delete returns without throwing.
                return CreateResponse(HttpStatusCode.OK, GlobalConstants.ApiReturnCodes._200Success);
            });
        }

        #endregion
    }
}
