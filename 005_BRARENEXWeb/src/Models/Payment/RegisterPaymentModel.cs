/*
 * Holds the input for registering a payment on top of TemplateModel; only AmountToPay and ChequeNo
 * carry validation attributes.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Web.Models.Payment
{
    public class RegisterPaymentModel:TemplateModel
    {
        public int OwnerId { get; set; }
        public int UserId { get; set; }
        public int PaymentTypeId { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Non-nullable decimal, so if unset it is 0, never null.
        /// </summary>
        [LocalizedRequired("billing-profile", "JS20")]
        public decimal AmountToPay { get; set; }
        /// <summary>
        /// A string, so unlike the amount it may be null.
        /// </summary>
        [LocalizedRequired("billing-profile", "JS22")]
        public string ChequeNo { get; set; }
        public string BankName { get; set; }
        public string AccountNo { get; set; }
        public string RoutingNo { get; set; }
        public string DefaultCurrencyCode { get; set; }
    }
}
