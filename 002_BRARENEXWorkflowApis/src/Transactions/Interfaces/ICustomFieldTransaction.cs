using BRARENEX.Workflow.Apis.Models.CustomField;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for custom fields.
    /// </summary>
    public interface ICustomFieldTransaction
    {
        CustomFieldsDto ListAllCustomFields(CustomFieldSearchDto searchDto);

        CustomFieldDto AddCustomField(CustomFieldDto input);

        CustomFieldDto GetCustomFieldDetails(int customFieldId);

        CustomFieldDto UpdateCustomField(CustomFieldDto input);

        /// <summary>
        /// Unlike most delete methods here, the API user id comes first and the field id second.
        /// </summary>
        StatusDto DeleteCustomField(int apiUserId, int customFieldId);
    }
}
