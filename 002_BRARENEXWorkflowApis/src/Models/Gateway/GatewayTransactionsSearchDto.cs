using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    /// <summary>
    /// Search filters for transactions, with paging inherited from PaginationDto.
    /// </summary>
    public class GatewayTransactionsSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public string TransactionKey { get; set; }
    }
}
