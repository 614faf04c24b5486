/*
 * A custom field definition, the filter used to page through fields, and a page of them with its
 * total. IsBilling and IsGeneral are separate flags, so a field can be in either context, both or
 * neither. A search sends the same two flags.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.CustomField
{
    /// <summary>A field that profiles carry beside their own (general or billing context).</summary>
    public class CustomFieldDto : StatusDto
    {
        public int CustomFieldId { get; set; }

        public int OwnerId { get; set; }

        [Required]
        public string FieldName { get; set; }

        public bool Optional { get; set; }

        public string Tag { get; set; }

        public bool IsBilling { get; set; }

        public bool IsGeneral { get; set; }
    }

    public class CustomFieldSearchDto : PaginationDto
    {
        public int CustomFieldId { get; set; }

        public int UserId { get; set; }

        public bool IsBilling { get; set; }

        public bool IsGeneral { get; set; }
    }

    public class CustomFieldsDto : StatusDto
    {
        public List<CustomFieldDto> CustomFields { get; set; }

        public int TotalRecords { get; set; }
    }
}
