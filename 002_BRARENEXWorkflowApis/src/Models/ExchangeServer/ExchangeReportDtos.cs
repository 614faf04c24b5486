/*
 * Shapes Exchange report requests and answers: a paged mailbox search scoped by server role and
 * organization name, per-role counts, mailbox rows with a total, and a customer's saved report.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    /// <summary>The mailboxes of an Exchange server role (every role for 0).</summary>
    public class MailboxReportSearchDto : PaginationDto
    {
        public int ServerRoleId { get; set; }
        public string OrganizationName { get; set; }
    }

    public class MailboxStatsReportDto : StatusDto
    {
        public int ServerRoleId { get; set; }
        public int Mailboxes { get; set; }
        public int Organizations { get; set; }
    }

    public class ExchangeMailboxReportDto
    {
        public int MailboxId { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public int OrganizationId { get; set; }
    }

    public class ExchangeMailboxReportListDto : StatusDto
    {
        /// <summary>
        /// Starts empty, so a report with no rows serializes as an empty array.
        /// </summary>
        public List<ExchangeMailboxReportDto> Mailboxes { get; set; } = new List<ExchangeMailboxReportDto>();
        public int TotalRecords { get; set; }
    }

    /// <summary>A customer's saved Exchange report (ReportId names the kind of report).</summary>
    public class ExchangeCustomReportDto : StatusDto
    {
        public int Id { get; set; }
        public int ReportId { get; set; }
        public string ReportName { get; set; }
        /// <summary>
        /// CustomerId is a long while the other ids here are ints. ErrorMessage travels beside the
        /// inherited status.
        /// </summary>
        public long CustomerId { get; set; }
        public bool Active { get; set; }
        public int ApiUserId { get; set; }
        public DateTime AddedDate { get; set; }
        public string ErrorMessage { get; set; }
    }
}
