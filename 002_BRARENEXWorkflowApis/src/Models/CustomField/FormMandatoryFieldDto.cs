/*
 * Describes one mandatory form field by numeric id, field and form names, and a resource head and
 * key.
 */
namespace BRARENEX.Workflow.Apis.Models.CustomField
{
    public class FormMandatoryFieldDto 
    {
        public int FieldId { get; set; }
        public string FieldName { get; set; }
        public string FormName { get; set; }
        public string ResourceHead { get; set; }
        public string ResourceKey { get; set; }
    }
}
