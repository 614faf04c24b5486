/*
 * Declares custom field operations in two styles. One is DTO-based list, add, details, update and
 * delete. The other takes a parameter dictionary or a CustomFieldVM and returns ResultMessage or
 * result types.
 */
using BRARENEX.Workflow.Apis.Models.CustomField;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ICustomFieldTransaction
    {
        CustomFieldsDto ListAllCustomFields(CustomFieldSearchDto searchDto);

        CustomFieldDto AddCustomField(CustomFieldDto input);

        CustomFieldDto GetCustomFieldDetails(int customFieldId);

        CustomFieldDto UpdateCustomField(CustomFieldDto input);

        ResultMessage DeleteCustomField(int customFieldId, int apiUserId);

        /// <summary>
        /// Hands back the total count through the out parameter, next to the list result.
        /// </summary>
        CustomFieldsListResult ListAllCustomFields(Dictionary<string, object> searchParams, out int totalCount);

        ResultMessage AddCustomField(CustomFieldVM input, int apiUserId);

        CustomFieldResult GetCustomFieldById(int customFieldId);

        ResultMessage UpdateCustomField(CustomFieldVM input, int apiUserId);
    }
}
