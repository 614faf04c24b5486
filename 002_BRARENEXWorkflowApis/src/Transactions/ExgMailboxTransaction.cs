using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class ExgMailboxTransaction : ExchangeBaseTransaction, IExgMailboxTransaction
    {
    }
}
