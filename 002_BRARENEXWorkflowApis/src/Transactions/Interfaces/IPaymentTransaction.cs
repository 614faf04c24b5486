using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Models.Payments;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for payments, gateway callbacks and invoice adjustment.
    /// </summary>
    public interface IPaymentTransaction
    {
        PaymentResponseDto PaymentNow(PaymentDto paymentDto);

        /// <summary>
        /// Handles the gateway's reply, matched to the payment by its transaction key.
        /// </summary>
        StatusDto AddPayment(PaymentResponseDto paymentResponseDto);

        PaymentsDto GetAllPayments(PaymentsSearchDto payment);

        RegisterPaymentsDto RegisterPayment(RegisterPaymentsDto registerpaymentDto);

        /// <summary>
        /// Adjusts invoice items for userId; modifiedBy records who made the change.
        /// </summary>
        StatusDto AdjustInvoiceItems(int userId, int modifiedBy);

        PaymentDto getPaymentDetail(int paymentId);

        GatewayTransactionsDto GetGatewayTransectionsHistory(GatewayTransactionsSearchDto searchDto);
    }
}
