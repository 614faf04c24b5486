using System.Threading.Tasks;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    // The members of ServicesBaseTransaction that ThirdPartyAppTransaction, built on it, calls.
    // ServicesBaseTransaction's own first-commit file (queued operations, notifications and the
    // command log of the scheduled services) is not built yet; it joins this part once it is made
    // partial.
    public partial class ServicesBaseTransaction : TransactionBase
    {
        public ServicesBaseTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Logs a stage (Start, End) of an operation of this transaction, in the background.</summary>
        protected Task LogByAsync(string operation, string stage)
        {
            var source = GetType().Name;
            return Task.Run(() => Logger.Info(source + ": " + operation + " " + stage));
        }
    }
}
