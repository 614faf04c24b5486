/*
 * Extends PaymentDto with what a gateway exchange needs: billing contact fields, the posted
 * request text, the gateway's reply, a URL, a result string, a month and year, and custom posted
 * variables.
 */
using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Common.Helpers;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.Payments
{
    public class GatewayPaymentDto : PaymentDto
    {
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingCity { get; set; }
        public string State { get; set; }
        public string CountryName { get; set; }
        public string ZipCode { get; set; }
        public string BillingPhone { get; set; }
        public string BillingFax { get; set; }
        /// <summary>
        /// Data-annotation validation rejects a BillingEmail that is not in email form; a null
        /// value still passes, since EmailAddress does not require a value.
        /// </summary>
        [EmailAddress]
        public string BillingEmail { get; set; }

        public string PostRequest { get; set; }
        /// <summary>
        /// The response returned by gateway after submitting data
        /// </summary>
        public string GatewayResponse { get; set; }
        public string Url { get; set; }
        public string Result { get; set; }

        public int Month { get; set; }
        public int Year { get; set; }

        public List<GatewayCustomVariablePostDto> CustomFields { get; set; }
    }
}
