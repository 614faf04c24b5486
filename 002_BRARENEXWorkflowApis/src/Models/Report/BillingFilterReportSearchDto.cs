/*
 * Paging search criteria that narrow billing filter reports by user id and report group id.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Report
{
    public class BillingFilterReportSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public int BillingReportGroupId { get; set; }
    }
}
