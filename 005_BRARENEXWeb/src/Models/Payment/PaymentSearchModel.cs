/*
 * Holds optional filters for a paged payment search, with paging fields inherited from
 * PaginationModel; it only stores values.
 */
using BRARENEX.Web.Models.Shared;
using System;
using System.Web;

namespace BRARENEX.Web.Models.Payment
{
    public class PaymentSearchModel : PaginationModel
    {
        public string CardNumber { get; set; }
        public int UserId { get; set; }
        public int PaymentId { get; set; }
        public bool hFlag { get; set; }
        /// <summary>
        /// Nullable, so it can stay unset, unlike the plain bool flags here, which default to
        /// false.
        /// </summary>
        public bool? IsDeleted { get; set; }
        public string ChequeNo { get; set; }
        public string UserName { get; set; }
        public string AccountNo { get; set; }
        public string BName { get; set; }
        public bool IncludeUsersPayments { get; set; }
        public string PaymentType { get; set; }
        /// <summary>
        /// Both range ends are nullable and may be left unset independently.
        /// </summary>
        public DateTime? ToDate { get; set; }
        public DateTime? FromDate { get; set; }
        public string Flag { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public int ReportId { get; set; }
        public string ReportName { get; set; }
        public bool BillingDashboardFlag { get; set; }
    }
}
