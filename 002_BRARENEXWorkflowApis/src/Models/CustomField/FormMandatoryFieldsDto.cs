/*
 * Wraps a list of mandatory form field entries together with the status members inherited from
 * StatusDto.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.CustomField
{
    public class FormMandatoryFieldsDto : StatusDto
    {
        public List<FormMandatoryFieldDto> FormMandatoryFields { get; set; }
    }
}
