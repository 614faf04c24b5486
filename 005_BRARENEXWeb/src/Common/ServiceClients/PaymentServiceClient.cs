using BRARENEX.Web.Models.Gateway;
using BRARENEX.Web.Models.Payment;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The payments and the gateways' transactions through the API's billing/payments routes.</summary>
    public class PaymentServiceClient : ServiceClientBase
    {
        public PaymentsModel GetAllPayments(PaymentSearchModel search)
        {
            return CallApi<PaymentsModel>("GET billing/payments/all-payments", new { search.UserId, OwnerId = search.UserId, Page = search.CurrentPage, search.PageSize });
        }

        public GatewayTransactionsModel GetAllGatewayTransactions(GatewayTransactionsSearchModel search)
        {
            return CallApi<GatewayTransactionsModel>("GET billing/payments/all-gatewaytransactions", search);
        }
    }
}
