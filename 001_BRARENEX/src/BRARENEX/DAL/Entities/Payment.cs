using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core.Base;
using LinqToDB.Mapping;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A payment of an invoice: through a gateway (Channel, TransactionKey; paid once the gateway confirms) or registered by hand.
    /// </summary>
    public class Payment : BusinessBaseObject
    {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public int UserId { get; set; }
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        public string Status { get; set; }
        public string Channel { get; set; }
        public string TransactionKey { get; set; }
        public string ChannelResponse { get; set; }
        public string Notes { get; set; }
        public int CreatedBy { get; set; }

        // The first commit's payment code: archived rows, what a payment is for (an appointment, a
        // supplier's order), its kind and currency, and its names for the columns above.
        public bool IsArchived { get; set; }
        public DateTime? ArchivedDate { get; set; }
        public int AppointmentId { get; set; }
        public int PoId { get; set; }
        public int PaymentTypeId { get; set; }
        public int CurrencyId { get; set; }

        /// <summary>Status as a TransactionStatus number: Paid is Successful, the others by their names.</summary>
        [NotColumn, LinqToDB.ExpressionMethod(nameof(StatusIdExpression))]
        public int StatusId { get => StatusIdExpression().Compile()(this); set => Status = (TransactionStatus)value == TransactionStatus.Successful ? "Paid" : ((TransactionStatus)value).ToString(); }
        static Expression<Func<Payment, int>> StatusIdExpression() => x => x.Status == "Paid" ? (int)TransactionStatus.Successful : x.Status == "Pending" ? (int)TransactionStatus.Pending
            : x.Status == "Failed" ? (int)TransactionStatus.Failed : x.Status == "Success" ? (int)TransactionStatus.Success : x.Status == "Cancel" ? (int)TransactionStatus.Cancel
            : x.Status == "Redirected" ? (int)TransactionStatus.Redirected : x.Status == "Refund" ? (int)TransactionStatus.Refund : -1;

        [NotColumn]
        public TransactionStatus StatusText => (TransactionStatus)StatusId;

        [NotColumn, LinqToDB.ExpressionMethod(nameof(CustomVariableExpression))]
        public string CustomVariable { get => TransactionKey; set => TransactionKey = value; }
        static Expression<Func<Payment, string>> CustomVariableExpression() => x => x.TransactionKey;

        [NotColumn, LinqToDB.ExpressionMethod(nameof(ContactIdExpression))]
        public int ContactId { get => UserId; set => UserId = value; }
        static Expression<Func<Payment, int>> ContactIdExpression() => x => x.UserId;

        [NotColumn]
        public string Reference { get => Notes; set => Notes = value; }

        /// <summary>The invoice the payment pays.</summary>
        public List<Invoice> PaymentInvoices { get; set; }
    }
}
