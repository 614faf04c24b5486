/*
 * Copies custom-field view models into the DTOs the API returns, field by field, and marks each
 * one as successful. The list form runs every entry of a result's CustomFields through the
 * single-item form.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.CustomField;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;

namespace BRARENEX.Workflow.Apis.Helpers
{
    public static class CustomFieldMapHelpers
    {
        public static List<CustomFieldDto> MapToListCustomFieldsVM(CustomFieldsListResult result)
        {
            // A null result, or a null CustomFields, throws here, because Select needs a source.
            return result.CustomFields.Select(MapToCustomFieldVM).ToList();
        }

        public static CustomFieldDto MapToCustomFieldVM(CustomFieldVM customField)
        {
            return new CustomFieldDto
            {
                CustomFieldId = customField.CustomFieldId,
                OwnerId = customField.OwnerId,
                FieldName = customField.FieldName,
                Optional = customField.Optional,
                Tag = customField.Tag,
                IsBilling = customField.IsBilling,
                IsGeneral = customField.IsGeneral,
                Success = true
            };
        }
    }
}
