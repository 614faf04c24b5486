/*
 * Top-level container for headed groups of diagnostic results.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Diagnostic
{
    public class ListDiagnosticItems : StatusDto
    {
        /// <summary>
        /// Get-only and set to an empty list at creation, so it is never null.
        /// </summary>
        public List<DiagnosticItems> DiagnosticItems { get; } = new List<DiagnosticItems>();
    }
}
