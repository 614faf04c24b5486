using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Quota and usage reports. UsersController takes this transaction and calls none of its
    /// members; the reports come with IQuotaReportTransaction's own file (not built yet).
    /// </summary>
    public class QuotaReportTransaction : TransactionBase, IQuotaReportTransaction
    {
        public QuotaReportTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }
    }
}
