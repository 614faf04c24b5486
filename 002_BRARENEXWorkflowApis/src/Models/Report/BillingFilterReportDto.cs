/*
 * Carries one saved billing filter report for a user within a report group: its names,
 * description, filter and report URLs, display position and default flag, plus inherited StatusDto
 * members.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Report
{
    public class BillingFilterReportDto : StatusDto
    {
        public int BillingFilterReportId { get; set; }
        public int UserId { get; set; }
        public int BillingReportGroupId { get; set; }
        public string UserName { get; set; }
        public string ReportName { get; set; }
        public string DisplayName { get; set; }
        public string ReportDescription { get; set; }
        public string FilterUrl { get; set; }
        public string ReportUrl { get; set; }
        public int DisplayIndex { get; set; }
        public bool IsDefault { get; set; }
    }
}
