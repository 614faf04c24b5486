/*
 * Carries one platform's log-rotation limits between the API and its callers. Only PlatformName is
 * validated, so the limits and ids read as 0 when a request leaves them out.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.LogRotation
{
    /// <summary>The log-rotation setting of one platform (its PlatformName, e.g. Windows or Linux).</summary>
    public class LogRotationDto : StatusDto
    {
        public int LogRotationId { get; set; }
        public string ConditionType { get; set; }
        public string ActionType { get; set; }
        public int SizeLimit { get; set; }
        public int DaysLimit { get; set; }
        public int FileCountLimit { get; set; }
        public int Platform { get; set; }
        [Required]
        public string PlatformName { get; set; }
        public int ApiUserId { get; set; }
    }
}
