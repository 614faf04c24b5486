/*
 * Exposes HTTP endpoints for add-on resources, base OS types, recurring durations and VM setup
 * settings. Each action hands its route and query values to an injected transaction object and
 * wraps the result in a response. Route values are copied onto the request DTOs before the call,
 * so the path decides which record is touched. Actions reply either with a fixed 200 OK through
 * CreateResponse or through the base controller's RespondWithCode.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Resource;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Routes below start with addons unless they begin with ~/, which makes them absolute, as the
    /// virtualization, office365 and amazon routes are; the class-level ValidateRights filter
    /// applies to every action here.
    /// </summary>
    [RoutePrefix("addons")]
    [ValidateRights]
    public class ResourceController : BaseController
    {
        /// <summary>
        /// Each transaction reference is assigned once in the constructor and, being readonly,
        /// cannot be reassigned afterwards.
        /// </summary>
        private readonly IResourceTransaction _resTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IItemRecurringDurationsTransaction _itemRecurringDurationsTransaction;
        private readonly IRecurringDurationsTransaction _recurringDurationsTransaction;
        private readonly IServersTransaction _serversTransaction;

        public ResourceController(IResourceTransaction resTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IItemRecurringDurationsTransaction itemRecurringDurationsTransaction,
            IRecurringDurationsTransaction recurringDurationsTransaction,
            IServersTransaction serversTransaction)
        {
            _resTransaction = resTransaction;
            _userPermTransaction = userPermTransaction;
            _itemRecurringDurationsTransaction = itemRecurringDurationsTransaction;
            _recurringDurationsTransaction = recurringDurationsTransaction;
            _serversTransaction = serversTransaction;
        }

        #region Manage Reources
        /// <summary>
        /// This method is used to get all Resources
        /// </summary>
        [ValidateModel]
        [Route("")]
        [HttpGet]
        public HttpResponseMessage GetAllResources([FromUri] ResourceSearchDto searchDto)
        {
            // When no search values bind, searchDto can be null, so a default ResourceSearchDto is
            // substituted and the transaction always gets an object; the result is sent as 200 OK.
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, _resTransaction.GetAllResources(searchDto ?? new ResourceSearchDto()));
        }

        /// <summary>
        /// This method is used to add Resource
        /// </summary>
        [Route("")]
        [ValidateModel]
        [HttpPost]
        [Audit("Resources", "AddResource", "", "input.DisplayName")]
        public HttpResponseMessage AddResource(AddUpdateResourceDto input)
        {
            // ApiUserId is overwritten with CurrentUserId, so any value the client put in the body
            // is ignored.
            input.ApiUserId = CurrentUserId;
            return RespondWithCode(_resTransaction.AddResource(input));
        }

        /// <summary>
        /// This method is used to update Resource
        /// </summary>
        [Audit("Resources", "UpdateResource", "addonId", "input.DisplayName")]
        [ValidateModel]
        [Route("{addonId:int:min(1)}")]
        [HttpPut]
        public HttpResponseMessage UpdateResource(int addonId, AddUpdateResourceDto input)
        {
            // The path id wins over the body, so PUT addons/7 with ResourceId 3 in the body
            // updates resource 7; ApiUserId is likewise forced to CurrentUserId.
            input.ResourceId = addonId;
            input.ApiUserId = CurrentUserId;
            return RespondWithCode(_resTransaction.UpdateResource(input));
        }

        /// <summary>
        /// This method is used to delete Resource
        /// </summary>
        [Route("{addonId:int:min(1)}")]
        [Audit("Resources", "DeleteResource", "addonId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteResource(int addonId)
        {
            // The min(1) constraint keeps ids of zero or below from matching this route.
            return RespondWithCode(_resTransaction.DeleteResource(addonId, CurrentUserId));
        }
        #endregion Manage Resources

        /// <summary>
        /// This method is used to get Resource Details
        /// </summary>
        [Route("{addonId:int:min(1)}", Name = "GetResourceDetails")]
        [HttpGet]
        public HttpResponseMessage GetResourceDetails(int addonId, [FromUri] ResourceSearchDto searchDto)
        {
            // IsComposite falls back to false when no search values were bound or the flag was not
            // given.
            return RespondWithCode(_resTransaction.GetResourceDetails(addonId, CurrentUserId, searchDto?.IsComposite ?? false));
        }

        /// <summary>
        /// This method is used to get base os types for VM.
        /// </summary>
        [HttpGet]
        [Route("components/{componentName}/properties")]
        public HttpResponseMessage GetBaseOsTypes(string componentName, [FromUri] BaseOsSearchDto searchDto)
        {
            // A missing query object is replaced, and then the path segment is written onto it,
            // overriding any ComponentName from the query string; for example, GET
            // addons/components/vm/properties searches with ComponentName vm.
            searchDto = searchDto ?? new BaseOsSearchDto();
            searchDto.ComponentName = componentName;
            return RespondWithCode(_resTransaction.GetAllResourceComponentProps(searchDto));
        }

        /// <summary>
        /// Returns the recurring durations for sourceItemId as a plain 200 OK, passing the fixed
        /// string Addon alongside the id and CurrentUserId.
        /// </summary>
        [HttpGet]
        [Route("{sourceItemId:int:min(1)}/recurring-durations")]
        public HttpResponseMessage GetItemRecurringDurations(int sourceItemId)
        {
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, _itemRecurringDurationsTransaction.GetItemRecurringDurations(sourceItemId, "Addon", CurrentUserId));
        }

        [HttpGet]
        [Route("recurring-durations")]
        public HttpResponseMessage GetRecurringDurationList()
        {
            // Takes no input and sends the fixed filter value all together with CurrentUserId.
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, _recurringDurationsTransaction.GetRecurringDurationList(CurrentUserId, "all"));
        }

        #region BaseOS Types CRUD

        /// <summary>
        /// This method is used to get base os types for VM.
        /// </summary>
        [Route("~/virtualization/base-os-types")]
        [HttpGet]
        public HttpResponseMessage GetAllBaseOsTypes()
        {
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, _resTransaction.GetBaseOsTypesList());
        }

        /// <summary>
        /// This method is used to get base os types for VM.
        /// </summary>
        [HttpGet]
        [Route("~/virtualization/base-os-types/{baseOsTypeId:int:min(1)}", Name = "GetBaseOsTypeDetails")]
        public HttpResponseMessage GetBaseOsTypeDetails(int baseOsTypeId)
        {
            return RespondWithCode(_resTransaction.GetBaseOsTypeDetails(baseOsTypeId));
        }

        /// <summary>
        /// This method is used to Copy base os type.
        /// </summary>
        [HttpPost]
        [Route("~/virtualization/base-os-types/{baseOsTypeId:int:min(1)}/copy")]
        public HttpResponseMessage CopyBaseOsType(int baseOsTypeId)
        {
            // Copy, enable-disable and edit all go through AddUpdateBaseOsType. Copy and
            // enable-disable send a DTO holding only the id and name the operation in the second
            // argument, while edit passes the full body without one.
            return RespondWithCode(_resTransaction.AddUpdateBaseOsType(new BaseOsTypeDto { BaseOsTypeId = baseOsTypeId }, "copy"));
        }

        /// <summary>
        /// This method is used to Edit Baseos Type.
        /// </summary>
        [Route("~/virtualization/base-os-types/{baseOsTypeId:int:min(1)}")]
        [HttpPut]
        public HttpResponseMessage EditBaseOsType(int baseOsTypeId, BaseOsTypeDto input)
        {
            // The route id overwrites any BaseOsTypeId in the body, so the path picks the record
            // to edit.
            input.BaseOsTypeId = baseOsTypeId;
            return RespondWithCode(_resTransaction.AddUpdateBaseOsType(input));
        }

        /// <summary>
        /// This method is used to EnableDisable BaseOS Type.
        /// </summary>
        [HttpPost]
        [Route("~/virtualization/base-os-types/{baseOsTypeId:int:min(1)}/enable-disable")]
        public HttpResponseMessage EnableDisableBaseOsType(int baseOsTypeId)
        {
            return RespondWithCode(_resTransaction.AddUpdateBaseOsType(new BaseOsTypeDto { BaseOsTypeId = baseOsTypeId }, "enable-disable"));
        }

        /// <summary>
        /// This method is used to Delete BaseOS Type.
        /// </summary>
        [Route("~/virtualization/base-os-types/{baseOsTypeId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteBaseOsType(int baseOsTypeId)
        {
            return RespondWithCode(_resTransaction.DeleteBaseOsType(baseOsTypeId, CurrentUserId));
        }

        #endregion BaseOS Types CRUD

        /// <summary>
        /// The user id comes from the route rather than CurrentUserId, so settings are fetched for
        /// whichever user the path names.
        /// </summary>
        [Route("~/virtualization/vm-settings-for-add/{userid:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetSettingsForAddingVm(int userid)
        {
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, _resTransaction.GetSettingsForAddingVm(userid));
        }

        /// <summary>
        /// Here organizationid accepts 0 through min(0), while userid must be at least 1; the
        /// transaction takes userid first, the reverse of the route order.
        /// </summary>
        [HttpGet]
        [Route("~/office365/{organizationid:int:min(0)}/azure/vm-settings-for-add/{userid:int:min(1)}")]
        public HttpResponseMessage GetAzureSettingsForAddingVm(int organizationid, int userid)
        {
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, _resTransaction.GetAzureSettingsForAddingVm(userid, organizationid));
        }

        [HttpGet]
        [Route("~/amazon/vm-settings-for-add/{userid:int:min(1)}")]
        public HttpResponseMessage GetAmazonSettingsForAddingVm(int userid)
        {
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, _resTransaction.GetAmazonSettingsForAddingVm(userid));
        }
    }
}
