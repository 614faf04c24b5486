/*
 * Provides create, read, update, delete and paged listing of custom field definitions under
 * panel-conf/custom-fields, and every action is gated by ValidateRights. Each action passes its
 * input to the injected custom field transaction. It then turns the returned ResultMessage or
 * result object into an HTTP response through the BaseController helpers. Create and update pass
 * the acting user's ApiUserId, then re-read the stored record by the reference id the transaction
 * returns. The response therefore shows what was saved rather than echoing the posted body.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.CustomField;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;

using System.Runtime.CompilerServices;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Custom fields controller
    /// </summary>
    [RoutePrefix("panel-conf/custom-fields")]
    [ValidateRights]
    public class CustomFieldsController : BaseController
    {
        /// <summary>
        /// User permissions transactions
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;

        /// <summary>
        /// Custom Fields transactions
        /// defined as a readonly to assign it on controller initialization 
        /// with dependency injection
        /// </summary>
        private readonly ICustomFieldTransaction _customFieldTransaction;
        private readonly IUserTransaction _userTransaction;

        /// <summary>
        /// Construct Custom Fields controller
        /// </summary>
        /// <param name="customFieldTransaction">customFieldTransaction</param>
        /// <param name="userPermTransaction">userPermTransaction</param>
        /// <param name="userTransaction">userTransaction</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomFieldsController(
            ICustomFieldTransaction customFieldTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IUserTransaction userTransaction)
        {
            // Dependencies are stored as given, without null checks, so a null dependency only
            // shows up when an action dereferences it.
            this._customFieldTransaction = customFieldTransaction;
            this._userPermTransaction = userPermTransaction;
            this._userTransaction = userTransaction;
        }

        /// <summary>
        /// List All Custom Fields
        /// </summary>
        /// <param name="searchDto">searchDto</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage ListAllCustomFields([FromUri]CustomFieldSearchDto searchDto)
        {

            // Filled by the transaction through the out parameter and carried in the
            // ListResultModel next to the mapped page, so the response holds both the rows and the
            // total count.
            int totalCount;

            //Convert search dto object to search params object
            var searchParamsObj = DtoToQueryStringHelpers.MapSearchProps(searchDto);
            // The transaction takes the search params object built from the query-string DTO, not
            // the DTO itself.
            CustomFieldsListResult result =
                    _customFieldTransaction.ListAllCustomFields(
                    searchParamsObj, out totalCount);

            // The transaction's result is mapped back to CustomFieldDto rows by
            // CustomFieldMapHelpers before being wrapped with the total count.
            ListResultModel<CustomFieldDto> retVal =
                new ListResultModel<CustomFieldDto>(CustomFieldMapHelpers.
                MapToListCustomFieldsVM(result), totalCount);

            return ActionOk(retVal);
        }

        /// <summary>
        /// Add CustomField 
        /// </summary>
        /// <param name="input">input</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("")]
        [Audit("CustomFields", "AddCustomField", auditLogMessageVariable: "input.FieldName")]
        [HttpPost]
        [ValidateModel]
        public HttpResponseMessage AddCustomField(CustomFieldDto input)
        {
            // Default response: any ResultType other than Successful or Error falls through the
            // switch below and returns this empty OK.
            var retVal = ActionOk();

            // The posted DTO is wrapped in a CustomFieldVM and handed to the transaction together
            // with the acting user's ApiUserId.
            ResultMessage addResult = _customFieldTransaction.AddCustomField(new CustomFieldVM(input),
                                                                             CurrentUser.ApiUserId);
            switch (addResult.Type)
            {
                case ResultType.Successful:
                    // On success the record is fetched again by RefrenceId, the id reported for
                    // the created row, and that stored version is what the client receives.
                    var createdCustomFieldResult = _customFieldTransaction.GetCustomFieldById(addResult.RefrenceId);
                    retVal =
                        ActionOk(CustomFieldMapHelpers.MapToCustomFieldVM(createdCustomFieldResult.CustomField));
                    break;
                case ResultType.Error:
                    // A transaction error becomes a 500 that carries the transaction's own message
                    // text.
                    retVal = ActionResultStatusCode(addResult.Message, HttpStatusCode.InternalServerError);
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Get Custom Field Detail
        /// </summary>
        /// <param name="customFieldId">customFieldId</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("{customFieldId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetCustomFieldDetail(int customFieldId)
        {
            var retVal = ActionOk();

            CustomFieldResult customFieldResult = _customFieldTransaction.GetCustomFieldById(customFieldId);
            // A null CustomField on the result is treated as not found and answered with 404 and
            // the fixed text notFound; otherwise the record is mapped and returned.
            if (customFieldResult.CustomField == null)
                retVal = ActionResultStatusCode("notFound", HttpStatusCode.NotFound);
            else
                retVal = ActionOk(CustomFieldMapHelpers.MapToCustomFieldVM(customFieldResult.CustomField));

            return retVal;
        }

        /// <summary>
        /// Update custom field
        /// </summary>
        /// <param name="customFieldId">customFieldId</param>
        /// <param name="input">input</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("{customFieldId:int:min(1)}")]
        [HttpPut]
        [Audit("CustomField", "UpdateCustomField", "input.CustomFieldId", auditLogMessageVariable: "input.FieldName")]
        [ValidateModel]
        public HttpResponseMessage UpdateCustomField(int customFieldId, CustomFieldDto input)
        {
            var retVal = ActionOk();

            // The route id overwrites any CustomFieldId in the body, so the URL decides which
            // record changes; for example, PUT .../custom-fields/7 with a body id of 9 updates
            // record 7.
            input.CustomFieldId = customFieldId;
            ResultMessage addResult = _customFieldTransaction.UpdateCustomField(
                new CustomFieldVM(input),
                CurrentUser.ApiUserId);
            switch (addResult.Type)
            {
                case ResultType.Successful:
                    // Re-reads the record by the reference id that the update returned, so the
                    // response shows the stored state after the change.
                    var createdCustomFieldResult = _customFieldTransaction.GetCustomFieldById(addResult.RefrenceId);
                    retVal =
                        ActionOk(CustomFieldMapHelpers.MapToCustomFieldVM(createdCustomFieldResult.CustomField));
                    break;
                case ResultType.Error:
                    retVal = ActionResultStatusCode(addResult.Message, HttpStatusCode.InternalServerError);
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Delete Custom Field
        /// </summary>
        /// <param name="customFieldId">customFieldId</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("{customFieldId:int:min(1)}")]
        [HttpDelete]
        [Audit("CustomField", "DeleteCustomField", "customFieldId")]
        public HttpResponseMessage DeleteCustomField(int customFieldId)
        {
            var retVal = ActionOk();

            // The delete is sent to the transaction with the acting user's ApiUserId.
            ResultMessage deleteResult = _customFieldTransaction.DeleteCustomField(customFieldId, CurrentUser.ApiUserId);
            switch (deleteResult.Type)
            {
                // NotExist shares the Successful branch, so deleting an id that is already gone
                // still answers 200 OK.
                case ResultType.NotExist:
                case ResultType.Successful:
                    retVal = ActionOk();
                    break;
                case ResultType.Error:
                    retVal = ActionResultStatusCode(deleteResult.Message, HttpStatusCode.InternalServerError);
                    break;
            }
            return retVal;
        }
    }
}
