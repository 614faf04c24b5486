using System.Linq;
using System.Net;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The scheduled mailing: every queued e-mail (Email rows not sent) sent through the mail settings' delivery; one with no address cannot go and is only counted.</summary>
    public class EmailServicesTransaction : TransactionBase, IEmailServicesTransaction
    {
        public EmailServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IEmailsTransaction EmailsTransaction { get; set; }

        public StatusDto SendEmails()
        {
            EmailsTransaction.SendEmails();
            var unsent = EmailsTransaction.GetAllEmails(new Models.Emails.EmailsSearchDto()).Emails.Where(e => !e.IsSent).ToList();
            var failed = unsent.Count(e => !string.IsNullOrWhiteSpace(e.ToAddress));
            var unaddressed = unsent.Count - failed == 0 ? "" : " (" + (unsent.Count - failed) + " queued without an address)";
            return Status(failed == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, (failed == 0 ? "every queued e-mail sent" : failed + " e-mail(s) not sent") + unaddressed);
        }
    }
}
