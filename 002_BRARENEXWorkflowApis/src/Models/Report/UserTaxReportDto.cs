/*
 * Carries one user's tax amount for an owner and an invoice item status over an optional date
 * range.
 */
using System;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Report
{
    public class UserTaxReportDto : StatusDto
    {
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public string UserName { get; set; }
        public decimal TaxAmount { get; set; }
        public string InvoiceItemStatus { get; set; }
        /// <summary>
        /// Nullable, so either end of the range may be left unset.
        /// </summary>
        public DateTime? ToDate { get; set; }
        public DateTime? FromDate { get; set; }            
    }
}
