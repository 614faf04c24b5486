/*
 * Returns the mandatory-field rows of one form as DTOs, ordered by Id, with Success always set.
 */
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.CustomField;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The fields a form must have filled (FormMandatoryField rows), by form name.</summary>
    public class FormMandatoryFieldsTransaction : TransactionBase, IFormMandatoryFieldsTransaction
    {
        public FormMandatoryFieldsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public FormMandatoryFieldsDto GetAllMandatoryFields(string formName)
        {
            // FormName must match exactly. An unknown form gives an empty list that is still
            // marked successful.
            var fields = new UnitOfWork().Repository<FormMandatoryField>().Where(x => x.FormName == formName).OrderBy(x => x.Id).ToList();
            return new FormMandatoryFieldsDto
            {
                FormMandatoryFields = fields.Select(x => new FormMandatoryFieldDto { FieldId = x.Id, FieldName = x.FieldName, FormName = x.FormName, ResourceHead = x.ResourceHead, ResourceKey = x.ResourceKey }).ToList(),
                Success = true
            };
        }
    }
}
