using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// DeleteFileAfterHours must be non-zero under NonZero validation; AutoDeleteAfterDownload
    /// defaults to true when omitted.
    /// </summary>
    public class PstCleanUpDto : StatusDto
    {
        /// <summary>
        /// Gets or sets DeleteFileAfterHours
        /// </summary>
        [NonZero]
        public int DeleteFileAfterHours { get; set; }

        /// <summary>
        /// Gets or sets AutoDeleteAfterDownload
        /// </summary>
        public bool AutoDeleteAfterDownload { get; set; } = true;
   
    }

}
