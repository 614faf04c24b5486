using System.Linq;
using System.Net;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The scheduled mailing: every queued e-mail (Email rows not sent) sent through the mail settings' delivery.</summary>
    public class EmailServicesTransaction : TransactionBase, IEmailServicesTransaction
    {
        public EmailServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IEmailsTransaction EmailsTransaction { get; set; }

        public StatusDto SendEmails()
        {
            EmailsTransaction.SendEmails();
            var unsent = EmailsTransaction.GetAllEmails(new Models.Emails.EmailsSearchDto()).Emails.Count(e => !e.IsSent);
            return Status(unsent == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, unsent == 0 ? "every queued e-mail sent" : unsent + " e-mail(s) not sent");
        }
    }
}
