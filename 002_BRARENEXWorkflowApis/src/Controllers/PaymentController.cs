/*
 * Exposes billing payment endpoints that hand request DTOs to the payment transaction and wrap
 * each result in a 200 response. Most actions pass their input straight through. The payment
 * listing first narrows the search by the caller's session: client users are held to their own
 * records, and users holding the make-payment permission may see all records.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Billings;
using BRARENEX.Workflow.Apis.Models.Currency;
using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Models.Models;
using BRARENEX.Workflow.Apis.Models.Payments;
using BRARENEX.Workflow.Apis.Services;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.DAL.Model;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("billing/payments")]
    public class PaymentController : BaseController
    {
        private readonly IPaymentTransaction _paymentTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IBillingReportTransaction _billingReportTransaction;
        private readonly IBillingConfigTransaction _billingConfigTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly ICurrencyTransaction _currencyTransaction;

        public PaymentController(IPaymentTransaction paymentTransaction,
                IUserPermissionsTransaction userPermTransaction,
                IUserTransaction userTransaction,
                IBillingReportTransaction biilBillingReportTransaction,
                IEmailHelperTransaction emailHelperTransaction,
                IBillingConfigTransaction billingConfigTransaction,
                ICurrencyTransaction currencyTransaction)
        {
            _paymentTransaction = paymentTransaction;
            _userPermTransaction = userPermTransaction;
            _userTransaction = userTransaction;
            _billingConfigTransaction = billingConfigTransaction;
            _billingReportTransaction = biilBillingReportTransaction;
            _emailHelperTransaction = emailHelperTransaction;
            _currencyTransaction = currencyTransaction;
        }

        /// <summary>
        /// Model validation runs before the action. The DTO then goes unchanged to PaymentNow, and
        /// that call's result is returned.
        /// </summary>
        [ValidateModel]
        [Route("")]
        [HttpPost]
        [AllowDefaulter]
        public HttpResponseMessage Payment(PaymentDto paymentDto)
        {
            var response = _paymentTransaction.PaymentNow(paymentDto);
            return Request.CreateResponse(HttpStatusCode.OK, response);
        }

        /// <summary>
        /// Marked anonymous, so the action is reachable without a logged-in user. The posted
        /// response is passed to AddPayment and whatever that call returns is sent back.
        /// </summary>
        [HttpPost]
        [Route("payment-response")]
        [AllowAnonymous]
        [AllowDefaulter]
        public HttpResponseMessage PaymentResponse(PaymentResponseDto paymentResponseDto)
        {
            var response = _paymentTransaction.AddPayment(paymentResponseDto);
            return Request.CreateResponse(HttpStatusCode.OK, response);
        }

        [ValidateModel]
        [Route("all-payments")]
        [HttpGet]
        public HttpResponseMessage GetAllPayments([FromUri] PaymentsSearchDto searchDto)
        {
            ValidateUserType();

            // A positive ConditionalApiUserId restricts the caller to that one owner id. A request
            // whose OwnerId differs gets the forbidden response before any search runs, so
            // ConditionalApiUserId 7 with OwnerId 9 is rejected.
            if (ConditionalApiUserId > 0)
            {
                if (ConditionalApiUserId != searchDto.OwnerId)
                {
                    return ReturnForbidenRequest();
                }
            }

            // For client users, whatever OwnerId was sent is overwritten with the session user id,
            // so they can only list their own payments.
            if (SessionHelper.UserType == UserType.Client)
            {
                searchDto.OwnerId = SessionHelper.UserId;
            }

            // CanShowAllRecords is set to true only when the session carries a permission list and
            // the MakePayment check for the session user succeeds. Otherwise it keeps the value
            // model binding gave it.
            if (SessionHelper.UserPermissions != null)
            {
                var allowPermission = _userPermTransaction.HavePermission(Permissions.MakePayment, new UserModel { User = new User { UserId = SessionHelper.UserId } });
                if (allowPermission)
                {
                    searchDto.CanShowAllRecords = true;
                }
            }

            var model = _paymentTransaction.GetAllPayments(searchDto);
            return Request.CreateResponse(HttpStatusCode.OK, model);
        }

        /// <summary>
        /// The route constraint only matches ids of 1 or more, so a zero or negative id never
        /// reaches this action.
        /// </summary>
        [HttpGet]
        [Route("{paymentId:int:min(1)}", Name = "GetPaymentDetails")]
        [AllowDefaulter]
        public HttpResponseMessage GetPaymentDetails(int paymentId)
        {
            PaymentDto payment = _paymentTransaction.getPaymentDetail(paymentId);
            return Request.CreateResponse(HttpStatusCode.OK, payment);
        }

        [Route("registerpayment")]
        [AllowDefaulter]
        [HttpPost]
        public HttpResponseMessage RegisterPayment(RegisterPaymentsDto registerpaymentDto)
        {
            // The flag is forced to true whatever the client sent, so every payment recorded
            // through this endpoint is marked as registered by an admin.
            registerpaymentDto.IsRegisteredByAdmin = true;
            var newpaymentDto = _paymentTransaction.RegisterPayment(registerpaymentDto);
            return Request.CreateResponse(HttpStatusCode.OK, newpaymentDto);
        }

        [ValidateModel]
        [Route("all-gatewaytransactions")]
        [HttpGet]
        public HttpResponseMessage GetAllGatewayTransactions([FromUri]GatewayTransactionsSearchDto searchDto)
        {
            // Returns the gateway transaction history for the bound search criteria. No owner or
            // user-type narrowing is applied here.
            var model = _paymentTransaction.GetGatewayTransectionsHistory(searchDto);
            return Request.CreateResponse(HttpStatusCode.OK, model);
        }
    }
}
