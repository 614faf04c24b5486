using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Payments
{
    /// <summary>A payment of an invoice; as a request, the invoice to pay through the gateway of Channel.</summary>
    public class PaymentDto : StatusDto
    {
        public int PaymentId { get; set; }
        [Range(1, int.MaxValue)]
        public int InvoiceId { get; set; }
        public int UserId { get; set; }
        /// <summary>What is paid; the invoice's open balance when 0.</summary>
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        public string Status { get; set; }
        public string Channel { get; set; }
        public string TransactionKey { get; set; }
        public string Notes { get; set; }

        // The first commit's payment code: who pays (ContactId is UserId), in what currency and
        // way, at a virtual terminal or through the browser, and what for (an appointment, a
        // supplier's order).
        [Newtonsoft.Json.JsonIgnore]
        public int ContactId { get => UserId; set => UserId = value; }
        [Newtonsoft.Json.JsonIgnore]
        public int Id { get => PaymentId; set => PaymentId = value; }
        public int LeadContactId { get; set; }
        public int CurrencyId { get; set; }
        public string PaymentMethod { get; set; }
        public bool IsVirtualTerminal { get; set; }
        public BRARENEX.Workflow.Amazon.AmazonMessageDto AmazonMessage { get; set; }
        public bool IsHTTPResponse { get; set; }
        public int PaymentTypeId { get; set; }
        public int PoId { get; set; }
        public int AppointmentId { get; set; }
    }

    /// <summary>
    /// What the gateway answered to a payment (Vads_trans_id is its transaction key); as the
    /// gateway's callback, the key and the data it sends.
    /// </summary>
    public class PaymentResponseDto : StatusDto
    {
        public string Vads_trans_id { get; set; }
        public int StatusId { get; set; }
        public string StatusMessage { get; set; }
        public string RegistationTime { get; set; }
        public string Url { get; set; }
        public IEnumerable<KeyValuePair<string, string>> Inputs { get; set; } = new List<KeyValuePair<string, string>>();
        public string ResponseData { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Billings
{
    // The namespace the payment routes import; the payments' models live in Models.Payments.
}

namespace BRARENEX.Workflow.Apis.Models.Currency
{
    // The namespace the payment routes import; the currencies' models live in Models.BillingConfig.
}

// The namespaces the payment transaction imports; its models live in Models.Payments and Models.Gateway.
namespace BRARENEX.Workflow.Apis.Models.Appointments { }
namespace BRARENEX.Workflow.Apis.Models.Contacts { }
namespace BRARENEX.Workflow.Apis.Models.Inventory { }
namespace BRARENEX.Workflow.Apis.Models.Invoices { }
namespace BRARENEX.Workflow.Apis.Models.InvoiceTemplates { }
namespace BRARENEX.Workflow.Apis.Models.ReferenceValues { }
