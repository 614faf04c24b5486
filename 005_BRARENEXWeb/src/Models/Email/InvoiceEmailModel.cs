/*
 * Plain data holder for one invoice email: file name, subject, body, target address and user id.
 */
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Email
{
    public class InvoiceEmailModel
    {
        public string FileName { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
        public int UserId { get; set; }
        public string ToEmailAddress { get; set; }
    }
}
