using BRARENEX.Web.Models.Gateway;
using BRARENEX.Web.Models.Payment;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The payments and the gateways' transactions through the API's billing/payments routes.</summary>
    public class PaymentServiceClient : ServiceClientBase
    {
        /// <summary>The payments of the owner's customers (the API lists only the caller's), of one customer when UserId is set.</summary>
        public PaymentsModel GetAllPayments(PaymentSearchModel search, int ownerId)
        {
            return CallApi<PaymentsModel>("GET billing/payments/all-payments", new { search.UserId, OwnerId = ownerId, Page = search.CurrentPage, search.PageSize });
        }

        public GatewayTransactionsModel GetAllGatewayTransactions(GatewayTransactionsSearchModel search)
        {
            return CallApi<GatewayTransactionsModel>("GET billing/payments/all-gatewaytransactions", search);
        }
    }
}
