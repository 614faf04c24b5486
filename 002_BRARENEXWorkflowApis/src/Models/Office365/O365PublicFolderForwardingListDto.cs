/*
 * Wraps forwarding entries with StatusDto status fields; TotalCount is held as a string, not a
 * number.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Workflow.Apis.Attributes.Validation;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365PublicFolderForwardingListDto : Shared.StatusDto
    {
        public string TotalCount { get; set; }
        public List<O365PublicFolderForwardingDto> PfForwardingList { get; set; }
    }
}
