/*
 * Groups diagnostic detail results under a single heading.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Diagnostic
{
    public class DiagnosticItems : StatusDto
    {
        public string Heading { get; set; }
        /// <summary>
        /// Get-only and starts empty, so callers add entries to this list instead of assigning a
        /// new one.
        /// </summary>
        public List<DiagnosticItemDetailDto> Items { get; } = new List<DiagnosticItemDetailDto>();
    }
}
