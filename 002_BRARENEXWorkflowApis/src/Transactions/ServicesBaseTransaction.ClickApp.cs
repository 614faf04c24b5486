using System.Threading.Tasks;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    // The members of ServicesBaseTransaction that its first-commit file (queued operations,
    // notifications and the command log of the scheduled services) lacks: the constructor and
    // LogByAsync that ThirdPartyAppTransaction calls, and the command log's indent.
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

        /// <summary>The indent of a command-log line: two spaces a level.</summary>
        protected static string GetIndent(int logIndentLevel) => new string(' ', 2 * System.Math.Max(0, logIndentLevel));
    }
}
