using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Models.Payments;
using BRARENEX.Workflow.Apis.Models.Shared;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The payments' rows as PaymentTransaction's first-commit code writes and reads them.</summary>
    public static class PaymentHelper
    {
        /// <summary>A new transaction key of a payment of the contact: it ends with CT and the contact's code.</summary>
        public static string GetTranKey(PaymentInput input) =>
            "PAY" + DateTime.UtcNow.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture) + Guid.NewGuid().ToString("N").Substring(0, 6) + "CT" + input.ContactCode;

        /// <summary>The amount in the currency's smallest unit (cents), as gateways take it.</summary>
        public static string ComputeAmountFromCurrency(decimal amount, int currencyId) =>
            decimal.Round(amount * 100).ToString("0", CultureInfo.InvariantCulture);

        /// <summary>Records the payment of the contact under the transaction key, in the scope, and keeps it (a Successful one as Paid).</summary>
        public static Payment SavePayment(DbContextScope scope, int contactId, string tranKey, string channel, decimal amount, int currencyId, string paymentMethod, string status, PaymentDto paymentDto)
        {
            var payment = new UnitOfWork().Repository<Payment>().Add(new Payment
            {
                InvoiceId = paymentDto.InvoiceId,
                UserId = contactId,
                Amount = amount,
                CurrencyId = currencyId,
                Date = DateTime.Now,
                Status = status == TransactionStatus.Successful.GetStringValue() ? PaymentTransaction.Paid : status,
                Channel = channel,
                TransactionKey = tranKey,
                Notes = paymentMethod,
                CreatedBy = Services.SessionHelper.UserId
            });
            scope.SaveChanges();
            return payment;
        }

        public static PaymentDto ToDto(Payment payment)
        {
            return new PaymentDto
            {
                PaymentId = payment.Id,
                InvoiceId = payment.InvoiceId,
                UserId = payment.UserId,
                Amount = payment.Amount,
                Date = payment.Date,
                Status = payment.Status,
                Channel = payment.Channel,
                TransactionKey = payment.TransactionKey,
                Notes = payment.Notes,
                AppointmentId = payment.AppointmentId,
                PoId = payment.PoId,
                PaymentTypeId = payment.PaymentTypeId,
                CurrencyId = payment.CurrencyId,
                Code = ((int)System.Net.HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        /// <summary>A gateway transaction as the gateway transactions' list reads it.</summary>
        public static GatewayTransactionDetailDto ToDto(this GatewayTransactions transaction)
        {
            return new GatewayTransactionDetailDto
            {
                Id = transaction.Id,
                PaymentId = transaction.PaymentId,
                TransactionId = transaction.TransactionKey,
                PaymentAmount = transaction.Amount,
                PaymentGateway = transaction.GatewayName,
                DateRegistered = transaction.DateRegistered,
                DateRegisteredText = transaction.DateRegistered.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                RefundDate = transaction.RefundDate,
                RefundStatuses = transaction.RefundDate == null ? new List<string>() : new List<string> { transaction.Status },
                NotifySource = new List<NotifySourceDto> { new NotifySourceDto { Key = transaction.GatewayName } }
            };
        }
    }

    /// <summary>Who a payment is made for and by: the contact (a user), its code, the user at work and the contact's company (its owner).</summary>
    public class PaymentInput
    {
        public int ContactId { get; set; }
        public string ContactCode { get; set; }
        public int UserId { get; set; }
        public int CompanyId { get; set; }
    }

    public static class JsonHelper
    {
        public static string Convert(object value) => JsonConvert.SerializeObject(value);
    }

    public static class QueryHelper
    {
        /// <summary>The page of the query the search asks for, in the order of the key (every row when PageSize is 0).</summary>
        public static IQueryable<T> SortAndPaging<T, TKey>(IQueryable<T> query, Expression<Func<T, TKey>> key, PaginationDto paging)
        {
            var sorted = query.OrderBy(key);
            return paging == null || paging.PageSize <= 0 ? sorted : sorted.Skip(Math.Max(paging.Page - 1, 0) * paging.PageSize).Take(paging.PageSize);
        }
    }

    public static class StringHelper
    {
        /// <summary>The words of a keyword search.</summary>
        public static SearchExpression ToSearchExpression(string keyword) => new SearchExpression(keyword);
    }

    /// <summary>A keyword search: a set of values matches when each word is in one of them (no words match everything).</summary>
    public class SearchExpression
    {
        private readonly string[] _words;

        public SearchExpression(string keyword)
        {
            _words = (keyword ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public bool StringMatch(params object[] values) =>
            _words.All(w => values.Any(v => v != null && System.Convert.ToString(v, CultureInfo.InvariantCulture).IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0));
    }

    public static class HttpContextHelper
    {
        /// <summary>Sends the current web request's browser to the address.</summary>
        public static void RedirectUser(string url)
        {
            if (!string.IsNullOrEmpty(url))
                System.Web.HttpContext.Current?.Response.Redirect(url, false);
        }
    }
}
