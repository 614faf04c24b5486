/*
 * Carries invoice payments: one payment's ids, amount, date, status and channel, and a page of
 * payments with the total count.
 */
using System;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Payment
{
    /// <summary>A payment of an invoice (GET billing/payments/all-payments).</summary>
    public class PaymentModel
    {
        public int PaymentId { get; set; }

        public int InvoiceId { get; set; }

        public int UserId { get; set; }

        public decimal Amount { get; set; }

        public DateTime Date { get; set; }

        public string Status { get; set; }

        public string Channel { get; set; }
    }

    public class PaymentsModel
    {
        /// <summary>
        /// No initializer, so it stays null until set.
        /// </summary>
        public IList<PaymentModel> Payments { get; set; }

        public int TotalRecords { get; set; }
    }
}
