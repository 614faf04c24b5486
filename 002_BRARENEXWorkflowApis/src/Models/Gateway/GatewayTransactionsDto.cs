using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    /// <summary>
    /// One page of transactions; TotalRecords counts all matches, not just this page.
    /// </summary>
    public class GatewayTransactionsDto : StatusDto
    {
        public IList<GatewayTransactionDto> GatewayTransactions { set; get; }
        public int TotalRecords { get; set; }
    }
}
