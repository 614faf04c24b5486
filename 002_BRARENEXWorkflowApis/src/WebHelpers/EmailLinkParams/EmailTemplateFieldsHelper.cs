/*
 * Builds the ManualBill values that fill billing mail templates: one from the user's unpaid
 * invoices read through a unit of work, the other copied from a notification DTO. Every amount
 * becomes a two-decimal string formatted with the invariant culture, so the mail shows a point as
 * the decimal separator whatever the server's culture.
 */
using System;
using System.Globalization;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Invoice;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.Helper.Emails;

namespace BRARENEX.Workflow.Apis.WebHelpers.EmailLinkParams
{
    /// <summary>The values of the billing mails, as their templates' tags take them.</summary>
    public static class EmailTemplateFieldsHelper
    {
        /// <summary>The user's open balance, for the mail about a cancel request.</summary>
        public static ManualBill BillingRelSudoInvoiceCancelUpdateTemplateFields(int userId)
        {
            decimal balance;
            using (var scope = new UnitOfWorkScope())
            {
                // Only this user's invoices in the Unpaid state count. ToList loads them before
                // Sum, so the subtraction runs in memory. For example, totals 100 and 50 with 30
                // and 0 paid give 120, shown as "120.00". With no such invoices the result is
                // "0.00".
                balance = new UnitOfWork().Repository<Invoice>().Where(x => x.UserId == userId && x.Status == InvoiceTransaction.Unpaid)
                    .ToList().Sum(x => x.Total - x.PaidAmount);
                scope.Complete();
            }
            var text = balance.ToString("0.00", CultureInfo.InvariantCulture);
            return new ManualBill { IssueDate = DateTime.Today, UserBalance = text, RemainingAmount = text };
        }

        /// <summary>
        /// Bal fills both the balance and the remaining amount, as in the cancel case. A null
        /// notification throws before any field is read.
        /// </summary>
        public static ManualBill BillingRelSudoInvoiceManualTemplateFields(InvoiceManualNotificationDto notification)
        {
            return new ManualBill
            {
                IssueDate = notification.InvoiceDtManual,
                ItemDescription = notification.Blurb,
                NetPay = notification.Amount.ToString("0.00", CultureInfo.InvariantCulture),
                UserBalance = notification.Bal.ToString("0.00", CultureInfo.InvariantCulture),
                RemainingAmount = notification.Bal.ToString("0.00", CultureInfo.InvariantCulture)
            };
        }
    }
}
