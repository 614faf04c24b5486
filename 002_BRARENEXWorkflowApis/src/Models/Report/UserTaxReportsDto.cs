/*
 * Holds user tax report items, and TotalRecords is set on its own rather than computed from that
 * list.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Report
{
    public class UserTaxReportsDto : StatusDto
    {
        public IList<UserTaxReportDto> UserTaxReports { get; set; }
        public int TotalRecords { get; set; }
    }
}
