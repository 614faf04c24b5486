/*
 * Moves invoice payments through their states and keeps Payment and GatewayTransactions rows
 * linked by a shared transaction key. PaymentNow asks a gateway for payment and stores a Pending
 * payment plus a gateway row. AddPayment is called with the gateway's callback; if the signature
 * checks out, it marks both Paid, then recalculates the user's invoices through AdjustInvoiceItems
 * after its scope ends. RegisterUserPayment enters a manual amount as Paid payments spread over
 * unpaid invoices, and any remainder is stored as a credit. The private helpers filter payment
 * searches, set an invoice's paid state, and build and check payer input.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Models.Payments;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using PaymentGateway;
using Payment = BRARENEX.DAL.Entities.Payment;
using StatusDto = BRARENEX.Workflow.Apis.Models.Payments.PaymentStatusDto;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// What PaymentTransaction's first-commit file lacks: the constructor the container calls, its
    /// private helpers, and the forms the payment routes call (PaymentNow, AddPayment,
    /// getPaymentDetail, GetGatewayTransectionsHistory, and RegisterPayment of a user's invoices).
    /// Payments of invoices (Payment table) go through a payment gateway and are paid once the
    /// gateway's signed callback says so, or are registered by hand. Each paid payment adds to its
    /// invoice's PaidAmount; a covered invoice is Paid. The gateway requests are kept in
    /// GatewayTransactions.
    /// </summary>
    public partial class PaymentTransaction
    {
        /// <summary>
        /// Status strings stored on Payment and GatewayTransactions rows. AddPayment acts only on
        /// Pending, and PaymentHelper.SavePayment stores a Successful status as Paid.
        /// </summary>
        public const string Pending = "Pending";
        public const string Paid = "Paid";
        public const string Failed = "Failed";
        /// <summary>
        /// Channel of payments entered through AddManual; these never pass through a gateway.
        /// </summary>
        public const string ManualChannel = "Manual";

        /// <summary>
        /// Hands the logger and transaction name to TransactionBase.
        /// </summary>
        public PaymentTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        ///     Process payment: asks the gateway of the channel for the invoice's open balance (or
        ///     Amount); the payment waits, pending, for the gateway's callback.
        /// </summary>
        public PaymentResponseDto PaymentNow(PaymentDto paymentDto)
        {
            var response = new PaymentResponseDto();
            // The invoice read and both inserts share this scope. The early return below leaves it
            // without calling Complete.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var invoice = uow.Repository<Invoice>().Get(paymentDto.InvoiceId);
                // Only an Unpaid invoice can be paid. A Paid invoice, for example, gets a 400 with
                // "the invoice is Paid".
                if (invoice == null || invoice.Status != InvoiceTransaction.Unpaid)
                {
                    response.StatusId = (int)HttpStatusCode.BadRequest;
                    response.StatusMessage = invoice == null ? "invoice not found" : "the invoice is " + invoice.Status;
                    response.Code = response.StatusId.ToString();
                    return response;
                }

                // "PAY" plus 32 hex digits. Returned as Vads_trans_id, it is the key AddPayment
                // later uses to find the payment.
                string tranKey = "PAY" + Guid.NewGuid().ToString("N");
                response.Vads_trans_id = tranKey;
                response.RegistationTime = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                // A positive Amount is used as given; otherwise the open balance is used. For
                // example, Total 120 and PaidAmount 50 with Amount 0 gives 70.
                var amount = paymentDto.Amount > 0 ? paymentDto.Amount : invoice.Total - invoice.PaidAmount;

                // The gateway's own Channel value is stored, so AddPayment can recreate the same
                // gateway from the payment row.
                var gateway = GatewayFactory.CreateGateway(paymentDto.Channel);
                // The gateway is asked before anything is stored. Its returned status goes only on
                // the gateway row; the payment is Pending either way.
                var gatewayResponse = gateway.Pay(new GatewayRequest { TransactionKey = tranKey, Amount = amount, Description = "Invoice " + invoice.Id });

                var payment = uow.Repository<Payment>().Add(new Payment
                {
                    InvoiceId = invoice.Id,
                    UserId = invoice.UserId,
                    Amount = amount,
                    Date = DateTime.Now,
                    Status = Pending,
                    Channel = gateway.Channel,
                    TransactionKey = tranKey,
                    CreatedBy = paymentDto.UserId
                });
                // Stores the same tranKey as the payment, so AddPayment can find and update both
                // together.
                uow.Repository<GatewayTransactions>().Add(new GatewayTransactions
                {
                    UserId = invoice.UserId,
                    PaymentId = payment.Id,
                    GatewayName = gateway.Channel,
                    Amount = amount,
                    TransactionKey = tranKey,
                    Status = gatewayResponse.Status.ToString(),
                    Request = "Invoice " + invoice.Id,
                    Response = gatewayResponse.Message,
                    DateAdded = DateTime.Now
                });
                scope.Complete();

                // The answer is OK with the gateway's message, whatever status the gateway
                // returned.
                response.StatusId = (int)HttpStatusCode.OK;
                response.StatusMessage = gatewayResponse.Message;
                response.Code = response.StatusId.ToString();
                response.Success = true;
            }
            return response;
        }

        /// <summary>
        ///     The gateway's callback: the pending payment of the transaction key is paid when the
        ///     gateway's signed data says so; otherwise it stays pending.
        /// </summary>
        public StatusDto AddPayment(PaymentResponseDto paymentResponseDto)
        {
            var statusDto = new StatusDto();
            // A null DTO or an empty key leads to the 404 below without a query.
            string tranKey = paymentResponseDto?.Vads_trans_id;
            int userId;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var payment = string.IsNullOrEmpty(tranKey) ? null : uow.Repository<Payment>().Where(a => a.TransactionKey == tranKey).FirstOrDefault();
                if (payment == null)
                {
                    statusDto.Code = ((int)HttpStatusCode.NotFound).ToString();
                    statusDto.Message = "Invalid transaction request";
                    return statusDto;
                }
                // Only a Pending payment can become Paid, so a repeated callback gets a 409 and
                // changes nothing.
                if (payment.Status != Pending)
                {
                    statusDto.Code = ((int)HttpStatusCode.Conflict).ToString();
                    statusDto.Message = "Transaction Token has already been updated with status " + payment.Status;
                    return statusDto;
                }

                var gateway = GatewayFactory.CreateGateway(payment.Channel);
                // On a failed signature check the answer is 200, but Success is not set and the
                // payment stays Pending, so a later valid callback can still settle it.
                if (!gateway.ValidateSignature(paymentResponseDto.ResponseData))
                {
                    statusDto.Code = ((int)HttpStatusCode.OK).ToString();
                    statusDto.Message = "Payment not confirmed by the gateway: it stays pending.";
                    return statusDto;
                }

                payment.Status = Paid;
                payment.ChannelResponse = paymentResponseDto.ResponseData;
                uow.Repository<Payment>().Update(payment);
                // Every gateway row with this key is marked Paid, not only the first.
                uow.Repository<GatewayTransactions>().Where(a => a.TransactionKey == tranKey).ToList().ForEach(a =>
                {
                    a.Status = Paid;
                    uow.Repository<GatewayTransactions>().Update(a);
                });
                // Copied out so the invoice adjustment below can run after the scope has closed.
                userId = payment.UserId;
                scope.Complete();
            }
            // Recalculates the user's invoices after the payment is committed; RegisterUserPayment
            // makes the same call, passing its ApiUserId.
            AdjustInvoiceItems(userId, 0);
            statusDto.Code = ((int)HttpStatusCode.OK).ToString();
            statusDto.Success = true;
            statusDto.Message = "Payment successful.";
            return statusDto;
        }

        /// <summary>The details of a payment; a 404 status when there is none.</summary>
        public PaymentDto getPaymentDetail(int paymentId)
        {
            // Complete runs before the return, and a missing row gives a 404 DTO instead of an
            // exception.
            using (var scope = new UnitOfWorkScope())
            {
                var dbPayment = new UnitOfWork().Repository<Payment>().Get(paymentId);
                scope.Complete();
                return dbPayment == null ? new PaymentDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "payment not found" } : PaymentHelper.ToDto(dbPayment);
            }
        }

        /// <summary>
        ///     Register Payment made by the user (a cheque or transfer): AmountToPay goes to the
        ///     user's unpaid invoices, oldest first; what is left stays with the user as a credit.
        /// </summary>
        private RegisterPaymentsDto RegisterUserPayment(RegisterPaymentsDto registerpaymentDto)
        {
            // Rejects a missing user or a zero or negative amount before any scope is opened.
            if (registerpaymentDto.UserId <= 0 || registerpaymentDto.AmountToPay <= 0)
            {
                registerpaymentDto.Code = ((int)HttpStatusCode.BadRequest).ToString();
                registerpaymentDto.Message = "Please give the user and an amount above 0.";
                return registerpaymentDto;
            }

            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var left = registerpaymentDto.AmountToPay;
                // Joins whichever of bank name, cheque number and account number are non-empty,
                // separated by spaces.
                var notes = string.Join(" ", new[] { registerpaymentDto.BankName, registerpaymentDto.ChequeNo, registerpaymentDto.AccountNo }.Where(x => !string.IsNullOrEmpty(x)));
                // Oldest invoice first; Id breaks ties between invoices with the same date, so the
                // split is repeatable.
                var invoices = uow.Repository<Invoice>().Where(a => a.UserId == registerpaymentDto.UserId && a.Status == InvoiceTransaction.Unpaid)
                    .OrderBy(a => a.InvoiceDate).ThenBy(a => a.Id).ToList();
                Payment payment = null;
                // Invoices with nothing outstanding are skipped.
                foreach (var invoice in invoices.Where(a => a.Total > a.PaidAmount))
                {
                    if (left <= 0)
                        break;
                    // For example, 150 against balances of 100 and 80 gives 100 to the first and
                    // 50 to the second. With 200, it gives 100 and 80, and the remaining 20
                    // becomes a credit below.
                    var part = Math.Min(left, invoice.Total - invoice.PaidAmount);
                    payment = AddManual(uow, registerpaymentDto, invoice.Id, part, notes);
                    left -= part;
                }
                // The remainder is stored as a Paid payment with InvoiceId 0.
                if (left > 0)
                    payment = AddManual(uow, registerpaymentDto, 0, left, notes);
                scope.Complete();
                // AmountToPay is above 0, so either the loop or the credit line has added a
                // payment. PaymentID is the last one added, not the whole set.
                registerpaymentDto.PaymentID = payment.Id;
            }

            AdjustInvoiceItems(registerpaymentDto.UserId, registerpaymentDto.ApiUserId);
            registerpaymentDto.Code = ((int)HttpStatusCode.OK).ToString();
            registerpaymentDto.Success = true;
            registerpaymentDto.Message = "Payment registered.";
            return registerpaymentDto;
        }

        /// <summary>The gateway requests of a user (or a transaction key), newest first.</summary>
        public GatewayTransactionsDto GetGatewayTransectionsHistory(GatewayTransactionsSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var contextQuery = uow.Repository<GatewayTransactions>().AsQueryable();
                // The filters combine, and an absent UserId or key leaves that filter off.
                if (searchDto.UserId > 0)
                    contextQuery = contextQuery.Where(a => a.UserId == searchDto.UserId);
                if (!string.IsNullOrEmpty(searchDto.TransactionKey))
                    contextQuery = contextQuery.Where(a => a.TransactionKey == searchDto.TransactionKey);
                // Counted before paging, so TotalRecords covers every match and not just the page.
                var count = contextQuery.Count();
                contextQuery = contextQuery.OrderByDescending(a => a.Id);
                // Pages start at 1, and a Page of 0 or less is treated as 1. Page 3 with PageSize
                // 20 skips 40 rows; a PageSize of 0 returns everything.
                if (searchDto.PageSize > 0)
                    contextQuery = contextQuery.Skip(Math.Max(searchDto.Page - 1, 0) * searchDto.PageSize).Take(searchDto.PageSize);
                var gateways = contextQuery.ToList();
                var userIds = gateways.Select(a => a.UserId).Distinct().ToList();
                // Looks up the names of the page's users in one query; a row whose user is gone
                // gets a null UserName.
                var names = uow.Repository<User>().Where(u => userIds.Contains(u.Id)).ToList().ToDictionary(u => u.Id, u => u.UserName);
                scope.Complete();

                return new GatewayTransactionsDto
                {
                    GatewayTransactions = gateways.Select(a => new GatewayTransactionDto
                    {
                        GatewayTransactionId = a.Id,
                        UserId = a.UserId,
                        UserName = names.TryGetValue(a.UserId, out var name) ? name : null,
                        AmountToPay = a.Amount,
                        Description = a.Request,
                        TransactionKey = a.TransactionKey,
                        RequestXML = a.Request,
                        ResponseXML = a.Response,
                        GatewayName = a.GatewayName,
                        Status = a.Status,
                        DateAdded = a.DateAdded
                    }).ToList(),
                    TotalRecords = count,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        #region Private Methods of the first commit's bodies

        /// <summary>The payments of the search: of UserId when given, of the owner and its customers unless all may be shown, of a channel (PaymentType), between the dates.</summary>
        private static IQueryable<Payment> SearchPayments(IQueryable<Payment> getPayments, PaymentsSearchDto paymentSearch)
        {
            // Each filter given narrows the query further, so all of them must match.
            if (paymentSearch.UserId > 0)
                getPayments = getPayments.Where(a => a.UserId == paymentSearch.UserId);
            if (!paymentSearch.CanShowAllRecords && paymentSearch.OwnerId > 0)
            {
                // The owner plus the users whose OwnerId is the owner (one level down), as an
                // in-memory id list for Contains.
                var userIds = new UnitOfWork().Repository<User>().Where(u => u.Id == paymentSearch.OwnerId || u.OwnerId == paymentSearch.OwnerId).Select(u => u.Id).ToList();
                getPayments = getPayments.Where(a => userIds.Contains(a.UserId));
            }
            if (!string.IsNullOrEmpty(paymentSearch.PaymentType))
                getPayments = getPayments.Where(a => a.Channel == paymentSearch.PaymentType);
            // Both date bounds are inclusive.
            if (paymentSearch.FromDate.HasValue)
                getPayments = getPayments.Where(a => a.Date >= paymentSearch.FromDate.Value);
            if (paymentSearch.ToDate.HasValue)
                getPayments = getPayments.Where(a => a.Date <= paymentSearch.ToDate.Value);
            return getPayments;
        }

        /// <summary>The invoice's PaidAmount is what its paid payments sum to; an open or paid invoice so covered is Paid, else Unpaid.</summary>
        private static void SetInvoicePaid(WorkflowContext context, int invoiceId, decimal paidAmt)
        {
            // Single throws when no invoice has this id.
            var invoice = context.Invoice.Single(a => a.Id == invoiceId);
            // Invoices in any other status keep their amount and status.
            if (invoice.Status == InvoiceTransaction.Unpaid || invoice.Status == InvoiceTransaction.Paid)
            {
                invoice.PaidAmount = paidAmt;
                // For example, Total 100 and paidAmt 100 gives Paid; paidAmt 60 turns a Paid
                // invoice back to Unpaid; a Total of 0 always stays Unpaid.
                invoice.Status = paidAmt >= invoice.Total && invoice.Total > 0 ? InvoiceTransaction.Paid : InvoiceTransaction.Unpaid;
            }
        }

        /// <summary>The contact (a user) a payment is for, with the user at work and the contact's company.</summary>
        private PaymentInput getInput(DbContextScope scope, int contactId)
        {
            // An unknown contact leaves ContactCode null instead of failing.
            var contact = scope.DbContexts.Get<HCoreContext>().tbContact.SingleOrDefault(a => a.Id == contactId);
            // The company is the contact user's OwnerId, or 0 when no user has that id.
            var companyId = new UnitOfWork().Repository<User>().Where(u => u.Id == contactId).Select(u => u.OwnerId).FirstOrDefault();
            return new PaymentInput
            {
                ContactId = contactId,
                ContactCode = contact?.ContactCode,
                UserId = Services.SessionHelper.UserId > 0 ? Services.SessionHelper.UserId : contactId,
                CompanyId = companyId
            };
        }

        /// <summary>A payment may be made for a known, active user.</summary>
        private bool IsValidSubmit(int leadContactId, out string message)
        {
            // A missing user is reported before an inactive one, and a null message means the
            // payer passes.
            var user = new UnitOfWork().Repository<User>().FirstOrDefault(u => u.Id == leadContactId);
            message = user == null ? "The payer is not known." : !user.IsActive ? "The payer's account is not active." : null;
            return message == null;
        }

        /// <summary>Records the gateway transaction of a payment (its request, the method and status).</summary>
        private void SaveTransaction(DbContextScope scope, int contactId, string tranKey, string channel, decimal amount, int currencyId, string paymentMethod, string status, string otherInfo)
        {
            // Writes in a scope of its own, committed at its Complete.
            using (var unitOfWorkScope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // PaymentId is found through the payment with the same key, or 0 when there is
                // none. The request info goes in Request and the payment method in Response.
                uow.Repository<GatewayTransactions>().Add(new GatewayTransactions
                {
                    UserId = contactId,
                    PaymentId = uow.Repository<Payment>().Where(a => a.TransactionKey == tranKey).Select(a => a.Id).FirstOrDefault(),
                    GatewayName = channel,
                    Amount = amount,
                    TransactionKey = tranKey,
                    Status = status,
                    Request = otherInfo,
                    Response = paymentMethod,
                    DateAdded = DateTime.Now
                });
                unitOfWorkScope.Complete();
            }
        }

        /// <summary>What is kept of a payment request: the request, whether it was paid and why not.</summary>
        private static string GetOtherInfo(PaymentDto paymentDto, bool isPaid, string message = null) =>
            JsonHelper.Convert(new { Payment = paymentDto, IsPaid = isPaid, Message = message });

        /// <summary>The message to show for a code: the panel keeps no texts of its own, so the one given.</summary>
        private string GetDisplayMessage(string code, string text) => text;

        /// <summary>The transaction gives its own display messages.</summary>
        private PaymentTransaction displayMessageProvider => this;

        /// <summary>
        /// A manual entry is Paid at once, on the Manual channel, recorded as created by the API
        /// user; an invoiceId of 0 marks a credit.
        /// </summary>
        private static Payment AddManual(UnitOfWork uow, RegisterPaymentsDto registerpaymentDto, int invoiceId, decimal amount, string notes)
        {
            return uow.Repository<Payment>().Add(new Payment
            {
                InvoiceId = invoiceId,
                UserId = registerpaymentDto.UserId,
                Amount = amount,
                Date = DateTime.Now,
                Status = Paid,
                Channel = ManualChannel,
                Notes = notes,
                CreatedBy = registerpaymentDto.ApiUserId
            });
        }

        #endregion
    }
}
