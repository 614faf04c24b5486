/*
 * Holds a custom field's values for the transaction layer. The parameterless constructor leaves
 * every property at its default, and the other constructor copies all seven values one for one
 * from a CustomFieldDto.
 */
using BRARENEX.Workflow.Apis.Models.CustomField;

namespace BRARENEX.Workflow.Apis.Transactions.ViewModels
{
    /// <summary>A custom field as the transaction handles it.</summary>
    public class CustomFieldVM
    {
        public CustomFieldVM()
        {
        }

        /// <summary>
        /// input is read without a null check, so a null DTO throws before any property is set.
        /// </summary>
        public CustomFieldVM(CustomFieldDto input)
        {
            CustomFieldId = input.CustomFieldId;
            OwnerId = input.OwnerId;
            FieldName = input.FieldName;
            Optional = input.Optional;
            Tag = input.Tag;
            IsBilling = input.IsBilling;
            IsGeneral = input.IsGeneral;
        }

        public int CustomFieldId { get; set; }
        public int OwnerId { get; set; }
        public string FieldName { get; set; }
        public bool Optional { get; set; }
        public string Tag { get; set; }
        public bool IsBilling { get; set; }
        public bool IsGeneral { get; set; }
    }
}
