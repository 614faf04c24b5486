/*
 * Custom report search by report name and user id, with inherited paging.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangeCustomReportSearchDto : PaginationDto
    {
        public string ReportName { get; set; }
        public int UserId { get; set; }
    }
}
