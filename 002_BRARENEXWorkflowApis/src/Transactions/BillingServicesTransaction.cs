using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Services;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The batch billing jobs run for an API user (the owner of the users billed).</summary>
    public class BillingServicesTransaction : TransactionBase, IBillingServicesTransaction
    {
        public BillingServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IInvoiceTransaction InvoiceTransaction { get; set; }

        /// <summary>
        /// IaaS buckets are billed from their usage records (IIaasBucketBillingTransaction), which
        /// keep the hours instances ran but no price: refused.
        /// </summary>
        public StatusDto ProcessIaasBucketBilling(int apiUserId)
        {
            return Status(HttpStatusCode.NotImplemented, "IaaS bucket usage records hold no price to bill");
        }

        /// <summary>The owner's recurring and usage-based invoice items, then today's invoices.</summary>
        public StatusDto PerformBillingOperations(int apiUserId)
        {
            var recurring = InvoiceTransaction.GenerateRecurringInvoiceItems(apiUserId);
            var usage = InvoiceTransaction.GenerateUsageBasedInvoiceItem(apiUserId);
            var invoices = InvoiceTransaction.GenerateTodayInvoices(apiUserId);
            return Status(HttpStatusCode.OK, string.Join("; ", new[] { recurring, usage, invoices }.Where(x => !string.IsNullOrEmpty(x))));
        }

        /// <summary>Resumes the billing cycle of the user, or of every user of the owner when none is named.</summary>
        public StatusDto ResumeLifeCycle(int apiUserId, int userId = 0)
        {
            int[] users;
            using (var scope = new UnitOfWorkScope())
            {
                users = userId > 0 ? new[] { userId } : new UnitOfWork().Repository<User>().Where(u => u.OwnerId == apiUserId && u.Id != apiUserId).Select(u => u.Id).ToArray();
                scope.Complete();
            }
            foreach (var user in users)
            {
                new BillingEngine().ChangeUserPlanState(user, apiUserId);
            }
            return Status(HttpStatusCode.OK, users.Length + " users resumed");
        }
    }
}
