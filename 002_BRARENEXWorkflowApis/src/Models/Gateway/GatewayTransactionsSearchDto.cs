/*
 * Search criteria for gateway transactions on top of PaginationDto's paging fields: owner and user
 * ids, a transaction key, and a keyword with an exact-match switch.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class GatewayTransactionsSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public string TransactionKey { get; set; }
        /// <summary>
        /// Both date bounds are nullable, so either may be left unset.
        /// </summary>
        public System.DateTime? FromDate { get; set; }
        public System.DateTime? ToDate { get; set; }
        public string Keyword { get; set; }
        public bool IsExactSearch { get; set; }
        public bool ShowCustomerDetail { get; set; }
        /// <summary>Dates are the refund dates where there are.</summary>
        public bool RefundDate { get; set; }
    }
}
