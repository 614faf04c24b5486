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

        public IEmailsTransaction EmailsTransaction { get; set; }

        /// <summary>
        /// The scheduled billing: every sold plan that is due is invoiced (as the host), and the customers whose
        /// next invoice comes in billingAlertDays (a number of days, none when unset) get a reminder queued.
        /// </summary>
        public StatusDto ProcessBilling(string billingAlertDays)
        {
            var billed = PerformBillingOperations(0);
            if (int.TryParse(billingAlertDays, out var days) && days > 0)
            {
                var day = System.DateTime.Today.AddDays(days);
                var uow = new UnitOfWork();
                var customers = uow.Repository<SoldPlan>().Where(x => !x.IsDisabled && x.NextInvoiceDate == day).Select(x => x.UserId).Distinct().ToList();
                foreach (var user in uow.Repository<User>().Where(u => customers.Contains(u.Id)).ToList())
                {
                    EmailsTransaction.AddUpdateEmail(new Models.Emails.EmailDto { ToAddress = user.Email, UserId = user.Id, EmailType = "BillingAlert", Subject = "Your next invoice", Body = "Your next invoice is made on " + day.ToShortDateString() + "." });
                }
                billed.Message += "; " + customers.Count + " billing reminder(s) queued";
            }
            return billed;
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
