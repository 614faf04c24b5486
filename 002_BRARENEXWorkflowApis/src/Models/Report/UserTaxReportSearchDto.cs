/*
 * Paging search criteria for user tax reports, filtering by user, owner, invoice item status, user
 * name and an optional date range.
 */
using System;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Report
{
    public class UserTaxReportSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public string InvoiceItemStatus { get; set; }
        public string UserName { get; set; }
        public DateTime? ToDate { get; set; }
        public DateTime? FromDate { get; set; }

    }
}
