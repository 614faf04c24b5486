/*
 * Groups three string values returned for a payment, extending TemplateModel without logic.
 */
using BRARENEX.Web.Models.Shared;
using System.Web;

namespace BRARENEX.Web.Models.Payment
{
    public class PaymentResponseModel:TemplateModel
    {
        public string Url { get; set; }
        public string ResponseData { get; set; }
        public string TransKey { get; set; }
    }
}
