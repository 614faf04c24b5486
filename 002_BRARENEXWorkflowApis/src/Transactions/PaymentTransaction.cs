using System;
using System.Collections.Generic;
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

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Payments of invoices (Payment table): through a payment gateway, paid once the gateway's
    /// signed callback says so, or registered by hand. Each paid payment adds to its invoice's
    /// PaidAmount; a covered invoice is Paid. The gateway requests are kept in GatewayTransactions.
    /// </summary>
    public class PaymentTransaction : TransactionBase, IPaymentTransaction
    {
        public const string Pending = "Pending";
        public const string Paid = "Paid";
        public const string Failed = "Failed";
        public const string ManualChannel = "Manual";

        public PaymentTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Public Methods

        /// <summary>
        ///     Process payment: asks the gateway of the channel for the invoice's open balance (or
        ///     Amount); the payment waits, pending, for the gateway's callback.
        /// </summary>
        /// <param name="paymentDto"></param>
        /// <returns></returns>
        public PaymentResponseDto PaymentNow(PaymentDto paymentDto)
        {
            var response = new PaymentResponseDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var invoice = uow.Repository<Invoice>().Get(paymentDto.InvoiceId);
                if (invoice == null || invoice.Status != InvoiceTransaction.Unpaid)
                {
                    response.StatusId = (int)HttpStatusCode.BadRequest;
                    response.StatusMessage = invoice == null ? "invoice not found" : "the invoice is " + invoice.Status;
                    response.Code = response.StatusId.ToString();
                    return response;
                }

                string tranKey = "PAY" + Guid.NewGuid().ToString("N");
                response.Vads_trans_id = tranKey;
                response.RegistationTime = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                var amount = paymentDto.Amount > 0 ? paymentDto.Amount : invoice.Total - invoice.PaidAmount;

                var gateway = GatewayFactory.CreateGateway(paymentDto.Channel);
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
            string tranKey = paymentResponseDto?.Vads_trans_id;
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
                if (payment.Status != Pending)
                {
                    statusDto.Code = ((int)HttpStatusCode.Conflict).ToString();
                    statusDto.Message = "Transaction Token has already been updated with status " + payment.Status;
                    return statusDto;
                }

                var gateway = GatewayFactory.CreateGateway(payment.Channel);
                if (!gateway.ValidateSignature(paymentResponseDto.ResponseData))
                {
                    statusDto.Code = ((int)HttpStatusCode.OK).ToString();
                    statusDto.Message = "Payment not confirmed by the gateway: it stays pending.";
                    return statusDto;
                }

                payment.Status = Paid;
                payment.ChannelResponse = paymentResponseDto.ResponseData;
                uow.Repository<Payment>().Update(payment);
                uow.Repository<GatewayTransactions>().Where(a => a.TransactionKey == tranKey).ToList().ForEach(a =>
                {
                    a.Status = Paid;
                    uow.Repository<GatewayTransactions>().Update(a);
                });
                scope.Complete();
            }
            AdjustInvoiceItems(0, 0);
            statusDto.Code = ((int)HttpStatusCode.OK).ToString();
            statusDto.Success = true;
            statusDto.Message = "Payment successful.";
            return statusDto;
        }

        /// <summary>
        ///     The payments of the owner and its customers (of UserId when given), newest first; of
        ///     everyone when CanShowAllRecords.
        /// </summary>
        public PaymentsDto GetAllPayments(PaymentsSearchDto paymentSearch)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var getPayments = uow.Repository<Payment>().AsQueryable();
                if (paymentSearch.UserId > 0)
                    getPayments = getPayments.Where(a => a.UserId == paymentSearch.UserId);
                if (!paymentSearch.CanShowAllRecords && paymentSearch.OwnerId > 0)
                {
                    var userIds = uow.Repository<User>().Where(u => u.Id == paymentSearch.OwnerId || u.OwnerId == paymentSearch.OwnerId).Select(u => u.Id).ToList();
                    getPayments = getPayments.Where(a => userIds.Contains(a.UserId));
                }
                if (!string.IsNullOrEmpty(paymentSearch.PaymentType))
                    getPayments = getPayments.Where(a => a.Channel == paymentSearch.PaymentType);
                if (paymentSearch.FromDate.HasValue)
                    getPayments = getPayments.Where(a => a.Date >= paymentSearch.FromDate.Value);
                if (paymentSearch.ToDate.HasValue)
                    getPayments = getPayments.Where(a => a.Date <= paymentSearch.ToDate.Value);

                var total = getPayments.Count();
                getPayments = getPayments.OrderByDescending(a => a.Date).ThenByDescending(a => a.Id);
                if (paymentSearch.PageSize > 0)
                    getPayments = getPayments.Skip(Math.Max(paymentSearch.Page - 1, 0) * paymentSearch.PageSize).Take(paymentSearch.PageSize);
                var payments = getPayments.ToList();
                scope.Complete();

                return new PaymentsDto
                {
                    Payments = payments.Select(ToDto).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        /// <summary>
        ///     Get the details of a payment
        /// </summary>
        /// <returns></returns>            
        public PaymentDto getPaymentDetail(int paymentId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var dbPayment = new UnitOfWork().Repository<Payment>().Get(paymentId);
                scope.Complete();
                return dbPayment == null ? new PaymentDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "payment not found" } : ToDto(dbPayment);
            }
        }

        /// <summary>
        ///     Register Payment made by the user (a cheque or transfer): AmountToPay goes to the
        ///     user's unpaid invoices, oldest first; what is left stays with the user as a credit.
        /// </summary>
        /// <param name="registerpaymentDto"></param>
        /// <returns></returns>
        public RegisterPaymentsDto RegisterPayment(RegisterPaymentsDto registerpaymentDto)
        {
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
                var notes = string.Join(" ", new[] { registerpaymentDto.BankName, registerpaymentDto.ChequeNo, registerpaymentDto.AccountNo }.Where(x => !string.IsNullOrEmpty(x)));
                var invoices = uow.Repository<Invoice>().Where(a => a.UserId == registerpaymentDto.UserId && a.Status == InvoiceTransaction.Unpaid)
                    .OrderBy(a => a.InvoiceDate).ThenBy(a => a.Id).ToList();
                Payment payment = null;
                foreach (var invoice in invoices.Where(a => a.Total > a.PaidAmount))
                {
                    if (left <= 0)
                        break;
                    var part = Math.Min(left, invoice.Total - invoice.PaidAmount);
                    payment = AddManual(uow, registerpaymentDto, invoice.Id, part, notes);
                    left -= part;
                }
                if (left > 0)
                    payment = AddManual(uow, registerpaymentDto, 0, left, notes);
                scope.Complete();
                registerpaymentDto.PaymentID = payment.Id;
            }

            AdjustInvoiceItems(registerpaymentDto.UserId, registerpaymentDto.ApiUserId);
            registerpaymentDto.Code = ((int)HttpStatusCode.OK).ToString();
            registerpaymentDto.Success = true;
            registerpaymentDto.Message = "Payment registered.";
            return registerpaymentDto;
        }

        /// <summary>
        ///     Adjust the invoices based on the payments recorded for each of them: PaidAmount is the
        ///     sum of their paid payments, and an invoice so covered is Paid (of the user; all for 0).
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public StatusDto AdjustInvoiceItems(int userId, int modifiedBy)
        {
            var statusDto = new StatusDto();
            var updated = 0;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var contactInvoices = uow.Repository<Invoice>().Where(a => (userId == 0 || a.UserId == userId)
                    && (a.Status == InvoiceTransaction.Unpaid || a.Status == InvoiceTransaction.Paid)).ToList();
                var ids = contactInvoices.Select(a => a.Id).ToList();
                var paid = uow.Repository<Payment>().Where(a => ids.Contains(a.InvoiceId) && a.Status == Paid).ToList()
                    .GroupBy(a => a.InvoiceId).ToDictionary(a => a.Key, a => a.Sum(b => b.Amount));

                foreach (var item in contactInvoices)
                {
                    var paidAmt = paid.TryGetValue(item.Id, out var sum) ? sum : 0;
                    var status = paidAmt >= item.Total && item.Total > 0 ? InvoiceTransaction.Paid : InvoiceTransaction.Unpaid;
                    if (item.PaidAmount != paidAmt || item.Status != status)
                    {
                        item.PaidAmount = paidAmt;
                        item.Status = status;
                        uow.Repository<Invoice>().Update(item);
                        updated++;
                    }
                }
                scope.Complete();
            }

            statusDto.Code = ((int)HttpStatusCode.OK).ToString();
            statusDto.Success = true;
            statusDto.Message = string.Format("Updated {0} invoices successfully!", updated);
            return statusDto;
        }

        #endregion

        /// <summary>The gateway requests of a user (or a transaction key), newest first.</summary>
        public GatewayTransactionsDto GetGatewayTransectionsHistory(GatewayTransactionsSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var contextQuery = uow.Repository<GatewayTransactions>().AsQueryable();
                if (searchDto.UserId > 0)
                    contextQuery = contextQuery.Where(a => a.UserId == searchDto.UserId);
                if (!string.IsNullOrEmpty(searchDto.TransactionKey))
                    contextQuery = contextQuery.Where(a => a.TransactionKey == searchDto.TransactionKey);
                var count = contextQuery.Count();
                contextQuery = contextQuery.OrderByDescending(a => a.Id);
                if (searchDto.PageSize > 0)
                    contextQuery = contextQuery.Skip(Math.Max(searchDto.Page - 1, 0) * searchDto.PageSize).Take(searchDto.PageSize);
                var gateways = contextQuery.ToList();
                var userIds = gateways.Select(a => a.UserId).Distinct().ToList();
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

        #region Private Methods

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

        private static PaymentDto ToDto(Payment payment)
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
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }
        #endregion
    }
}
