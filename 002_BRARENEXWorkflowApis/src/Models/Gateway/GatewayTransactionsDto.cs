/*
 * Shapes gateway transactions for listing. GatewayTransactionsDto carries results in two forms,
 * full GatewayTransactionDto records and GetGatewayTransactionsDto rows, along with TotalRecords
 * and Count. A row keeps gateway, channel, custom code and refund status as string lists.
 * GatewayTransactionDetailDto holds one transaction with typed child lists of NotifySourceDto,
 * GatewayCustomVariablePostDto and GatewayCustomPrimaryVariableDto.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class GatewayTransactionsDto : StatusDto
    {
        public IList<GatewayTransactionDto> GatewayTransactions { set; get; }
        public int TotalRecords { get; set; }
        /// <summary>
        /// Neither list here has an initializer, so each is null until assigned.
        /// </summary>
        public List<GetGatewayTransactionsDto> GetGatewayTransactionDtos { get; set; }
        public int Count { get; set; }
    }

    /// <summary>A payment's gateway transactions as the list of gateway transactions shows them.</summary>
    public class GetGatewayTransactionsDto
    {
        public int Id { get; set; }
        public int PaymentId { get; set; }
        public string TransactionId { get; set; }
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string CustomerCode { get; set; }
        public decimal PaymentAmount { get; set; }
        public decimal AmountRefunded { get; set; }
        public System.DateTime Date { get; set; }
        public System.DateTime? RefundDate { get; set; }
        public System.DateTime DateRegistered { get; set; }
        /// <summary>
        /// Gateway and Channel are lists of strings rather than single strings, as are
        /// GatewayCustomPrimaryCode and RefundStatus below.
        /// </summary>
        public List<string> Gateway { get; set; }
        public List<string> Channel { get; set; }
        /// <summary>The sources (one list, or one list per transaction).</summary>
        public dynamic NotifySource { get; set; }
        /// <summary>The custom variables (one list, or one list per transaction).</summary>
        public dynamic GatewayCustomVariablePostDto { get; set; }
        /// <summary>
        /// Typed as IEnumerable&lt;object&gt;, so any sequence fits and a reader must cast its
        /// elements.
        /// </summary>
        public IEnumerable<object> GatewayCustomPrimaryVariablePostDto { get; set; }
        public List<string> GatewayCustomPrimaryCode { get; set; }
        public List<string> RefundStatus { get; set; }
        public string StatusDescription { get; set; }
        public int CurrencyId { get; set; }
        /// <summary>
        /// Method is a string here but an int in GatewayTransactionDetailDto, so moving it between
        /// the two needs a conversion.
        /// </summary>
        public string Method { get; set; }
        public string Reference { get; set; }
    }

    /// <summary>A gateway transaction as the list of gateway transactions reads it.</summary>
    public class GatewayTransactionDetailDto
    {
        public int Id { get; set; }
        public int PaymentId { get; set; }
        public string TransactionId { get; set; }
        public bool IsBatchPayment { get; set; }
        public int ShippingId { get; set; }
        public decimal PaymentAmount { get; set; }
        public decimal AmountRefunded { get; set; }
        public System.DateTime DateRegistered { get; set; }
        /// <summary>
        /// A text form of DateRegistered is kept next to the DateTime, and nothing in this class
        /// keeps the two in step.
        /// </summary>
        public string DateRegisteredText { get; set; }
        public System.DateTime? RefundDate { get; set; }
        public string PaymentGateway { get; set; }
        public int Method { get; set; }
        /// <summary>
        /// These lists start empty rather than null, so a fresh object can be looped over or added
        /// to without a null check. Assigning null to one still makes it null.
        /// </summary>
        public List<NotifySourceDto> NotifySource { get; set; } = new List<NotifySourceDto>();
        public List<GatewayCustomVariablePostDto> GatewayCustomVariablePostDto { get; set; } = new List<GatewayCustomVariablePostDto>();
        public List<GatewayCustomPrimaryVariableDto> GatewayCustomPrimaryVariablePostDto { get; set; } = new List<GatewayCustomPrimaryVariableDto>();
        public List<string> RefundStatuses { get; set; } = new List<string>();
    }

    /// <summary>Who told of a transaction (the gateway, by its name).</summary>
    public class NotifySourceDto
    {
        public string Key { get; set; }
    }

    /// <summary>
    /// Wraps a single code string so it can sit in a detail's GatewayCustomPrimaryVariablePostDto
    /// list.
    /// </summary>
    public class GatewayCustomPrimaryVariableDto
    {
        public string CustomPrimaryCode { get; set; }
    }
}
