/*
 * Plain data for composing an invoice email: the recipient's name, id and address, the owner and
 * company names, the sender address, and the subject and body.
 */
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.Invoice
{
    public class SendInvoiceEmailModel
    {
        public string SendEmailToUserName { get; set; }
        public string OwnerName { get; set; }
        public string OwnerCompanyName { get; set; }
        public int SendEmailToUserId { get; set; }
        public string SendEmailToUserEmail { get; set; }
        public string SenderEmail { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
    }
}
