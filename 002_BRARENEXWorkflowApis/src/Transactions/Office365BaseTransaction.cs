using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Helper;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// What the transactions of the Office 365 tenants share: the organization of a subscription
    /// and the refusal of a change (thrown as the request's answer).
    /// </summary>
    public class Office365BaseTransaction : TransactionBase
    {
        public const string SubscriptionNotFound = "subscription not found";

        public Office365BaseTransaction() : base(new ErrorLogTransaction(nameof(Office365BaseTransaction)), nameof(Office365BaseTransaction))
        {
        }

        /// <summary>The subscription's row and its organization; 404 when there is none.</summary>
        protected static (O365Subscription, Organization) FindSubscription(int subscriptionId)
        {
            var row = new UnitOfWork().Repository<O365Subscription>().FirstOrDefault(x => x.Id == subscriptionId);
            if (row == null)
            {
                Check(Fail(new StatusDto(), HttpStatusCode.NotFound, SubscriptionNotFound));
            }
            return (row, Find(row.OrganizationId));
        }

        protected static T Check<T>(T status) where T : StatusDto => SkypeServerCommunication.Check(status);
    }
}
