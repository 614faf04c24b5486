using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The part of CResourceTransaction that the container needs to build it (the DNS, databases,
    /// mail domains and websites controllers take an ICResourceTransaction). Its first-commit
    /// members (CResourceTransaction.cs) are still on the not-built list; they join this part when
    /// they come into the build.
    /// </summary>
    public partial class CResourceTransaction : TransactionBase, ICResourceTransaction
    {
        public CResourceTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }
    }
}
