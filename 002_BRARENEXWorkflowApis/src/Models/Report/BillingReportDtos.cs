using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Report
{
    /// <summary>Customers of an owner with what they were invoiced and paid in a time span.</summary>
    public class BillingReportSearchDto : PaginationDto
    {
        public int OwnerId { get; set; }
        public int UserId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class BillingReportDto
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int Invoices { get; set; }
        public decimal Amount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal Total { get; set; }
        public decimal Paid { get; set; }
        public decimal Balance { get; set; }
    }

    public class BillingReportsDto : StatusDto
    {
        public List<BillingReportDto> BillingReports { get; set; } = new List<BillingReportDto>();
        public int TotalRecords { get; set; }
        public decimal Total { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal Paid { get; set; }
        public decimal Balance { get; set; }
    }

    /// <summary>Invoices by status and their sums.</summary>
    public class InvoiceStatsDto : StatusDto
    {
        public int Invoices { get; set; }
        public int PaidInvoices { get; set; }
        public int UnpaidInvoices { get; set; }
        public int CancelledInvoices { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal DueAmount { get; set; }
    }

    /// <summary>What an owner was paid: in all, today and this month.</summary>
    public class IncomeStatsDto : StatusDto
    {
        public decimal Income { get; set; }
        public decimal Today { get; set; }
        public decimal ThisMonth { get; set; }
    }

    /// <summary>What a customer paid and still owes.</summary>
    public class FundsStatsDto : StatusDto
    {
        public decimal Paid { get; set; }
        public decimal Due { get; set; }
    }

    /// <summary>An owner's billing toward its customers.</summary>
    public class OwnerbillingStatsTowardChildsDto : StatusDto
    {
        public int Customers { get; set; }
        public decimal Invoiced { get; set; }
        public decimal Paid { get; set; }
        public decimal Due { get; set; }
    }

    /// <summary>A customer's billing toward its owner.</summary>
    public class UserbillingStatsTowardOwnerDto : StatusDto
    {
        public int OwnerId { get; set; }
        public decimal Invoiced { get; set; }
        public decimal Paid { get; set; }
        public decimal Due { get; set; }
    }

    /// <summary>Period: daily, weekly or monthly sums over the last 30 days, 12 weeks or 12 months.</summary>
    public class BillingStatsSearchDto
    {
        public int OwnerId { get; set; }
        public string Period { get; set; }
    }

    public class BillingStatDto
    {
        public DateTime From { get; set; }
        public decimal Amount { get; set; }
    }

    public class BiilingStatsReportDto : StatusDto
    {
        public string Period { get; set; }
        public List<BillingStatDto> Stats { get; set; } = new List<BillingStatDto>();
    }

    /// <summary>Whether cancelling an invoice waits for an approval.</summary>
    public class CancelRequestApprovalDto
    {
        public bool NeedsApproval { get; set; }
    }
}
