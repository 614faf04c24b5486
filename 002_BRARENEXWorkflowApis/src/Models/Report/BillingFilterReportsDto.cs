/*
 * Holds billing filter report items, and TotalRecords is set on its own rather than computed from
 * that list.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Report
{
    public class BillingFilterReportsDto : StatusDto
    {
        public IList<BillingFilterReportDto> BillingFilterReports { get; set; }
        public int TotalRecords { get; set; }
    }
}
