using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.Invoice
{
    public class SendInvoiceEmailModel
    {
        public string SendEmailToUserName { get; set; }
        public string OwnerName { get; set; }
        public string OwnerCompanyName { get; set; }
    }
}
