/*
 * Declares the lookup of a form's mandatory fields by the form's name.
 */
using BRARENEX.Workflow.Apis.Models.CustomField;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IFormMandatoryFieldsTransaction
    {
        FormMandatoryFieldsDto GetAllMandatoryFields(string formName);
    }
}
