using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Constants;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Extensions;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every action here is gated by the rights filter before it runs; the transaction calls still
    /// take ApiUserId so the data layer can scope the result to the caller.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("amazon/os-templates")]
    public class AmazonOsTemplatesController : BaseController
    {
        #region Fields

        /// <summary>
        /// Injected by the container; the controller only delegates to it and adds no logic of its
        /// own.
        /// </summary>
        private readonly ICloudOsTemplatesTransaction _cloudOsTemplatesTransaction;
        /// <summary>
        /// Held but not called by any action in this controller, unlike the permission category
        /// controller, which refreshes the caller's permissions after a change.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;

        #endregion

        #region Constructor  

        /// <summary>
        /// Both dependencies come from the container per request; nothing here checks them for
        /// null.
        /// </summary>
        public AmazonOsTemplatesController(ICloudOsTemplatesTransaction cloudOsTemplatesTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            _cloudOsTemplatesTransaction = cloudOsTemplatesTransaction;
            _userPermTransaction = userPermTransaction;
        }

        #endregion

        #region Fetch Amazon OS Templates

        /// <summary>
        /// List all Amazon OS Templates
        /// </summary>
        /// <param name="input">Search criteria needs to be passed</param>
        /// <returns>List of amazon os templates</returns>
        [HttpGet]
        [Route("")]
        public HttpResponseMessage ListAmazonOsTemplates([FromUri]CloudOsTemplateSearchDto input)
        {
            //Returning the response
            return CreateResponse(() => _cloudOsTemplatesTransaction.ListAmazonOsTemplates(input, ApiUserId));
        }

        #endregion

        #region Add Amazon OS Template

        /// <summary>
        /// Add a new amazon os template
        /// </summary>
        /// <param name="input">input for the data</param>
        /// <returns>result</returns>
        [Audit("Amazon", "AddAmazonOsTemplate", "", "input.DisplayName")]
        [HttpPost]
        [ValidateModel]
        [Route("")]
        public HttpResponseMessage AddAmazonOsTemplate(CloudOsTemplateDto input)
        {
            // Anything thrown by the add is left to CreateResponse, so the 200 below is only
            // produced when the transaction returns normally.
            return CreateResponse(() =>
            {
                // The display name on the input is what the audit entry records for this add.
                _cloudOsTemplatesTransaction.AddAmazonOsTemplate(input, ApiUserId);
                return CreateResponse(HttpStatusCode.OK, GlobalConstants.ApiReturnCodes._200Success);
            });
        }

        #endregion

        #region Update Amazon Os Template


        /// <summary>
        /// Update Amazon OS Template
        /// </summary>
        /// <param name="cloudOsTemplateId">cloud os template id</param>
        /// <param name="input">input parameter to edit amazon os template</param>
        /// <returns>result</returns>
        [ValidateModel]
        [Route("{cloudOsTemplateId:int:min(1)}")]
        [HttpPut]
        [Audit("Amazon", "UpdateAmazonOsTemplate", "cloudOsTemplateId", "input.DisplayName")]
        public HttpResponseMessage UpdateAmazonOsTemplate(int cloudOsTemplateId, CloudOsTemplateDto input)
        {
            // Only id values of 1 or more reach this action, because the route constraint rejects
            // 0 and negative ids before binding.
            return CreateResponse(() =>
            {
                //Update Amazon OS Template
                _cloudOsTemplatesTransaction.UpdateAmazonOsTemplate(cloudOsTemplateId, input, ApiUserId);
                // Returns a fixed success code rather than the updated template, so clients must
                // call the details route to see the result.
                return CreateResponse(HttpStatusCode.OK, GlobalConstants.ApiReturnCodes._200Success);
            });
        }

        #endregion

        #region Get Amazon Os Template Details

        /// <summary>
        /// Get Amazon OS Template Details by cloudOsTemplateId
        /// </summary>
        /// <param name="cloudOsTemplateId">cloud os template id</param>
        /// <returns>Amazon Os Template Details</returns>
        [HttpGet]
        [Route("{cloudOsTemplateId:int:min(1)}", Name = "GetAmazonOsTemplateDetails")]
        public HttpResponseMessage GetAmazonOsTemplateDetails(int cloudOsTemplateId)
        {
            // The named route lets other code build links to a single template's details.
            return CreateResponse(() => _cloudOsTemplatesTransaction.GetAmazonOsTemplateDetails(cloudOsTemplateId, ApiUserId));
        }

        #endregion

        #region Delete Amazon OS Template

        /// <summary>
        /// Delete Amazon OS Template
        /// </summary>
        /// <param name="cloudOsTemplateId">Cloud OS Template Id</param>
        /// <returns>Result</returns>
        [Audit("Amazon", "DeleteAmazonOsTemplate", "cloudOsTemplateId", "")]
        [HttpDelete]
        [Route("{cloudOsTemplateId:int:min(1)}")]
        public HttpResponseMessage DeleteAmazonOsTemplate(int cloudOsTemplateId)
        {
            // The audit entry for a delete records only the id, since there is no input body to
            // take a name from.
            return CreateResponse(() =>
            {
                // Runs before the success response is built, so a failure here never reports
                // success.
                _cloudOsTemplatesTransaction.DeleteAmazonOsTemplate(cloudOsTemplateId, ApiUserId);
                return CreateResponse(HttpStatusCode.OK, GlobalConstants.ApiReturnCodes._200Success);
            });
        }

        #endregion

        #region Inspect Disk

        /// <summary>
        /// Inspects Disk
        /// </summary>
        /// <param name="cloudOsTemplateId">cloud os template id</param>
        /// <returns>result</returns>
        [Route("{cloudOsTemplateId:int:min(1)}/inpect-disk", Name = "AmazonInspectDisk")]
        [HttpGet]
        public HttpResponseMessage AmazonInspectDisk(int cloudOsTemplateId)
        {
            // The route segment is spelled "inpect-disk"; clients depend on that exact path, so
            // renaming it changes the public URL.
            return CreateResponse(() => _cloudOsTemplatesTransaction.InspectDisk(cloudOsTemplateId, ApiUserId));
        }

        #endregion
    }
}
