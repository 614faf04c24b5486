/*
 * Declares payments: starting one, taking the gateway's reply, registering payments, adjusting a
 * user's invoice items, and listing payments and gateway transactions. The alias makes StatusDto
 * mean Models.Payments.PaymentStatusDto throughout, since an alias outranks the type imported from
 * Models.Shared.
 */
using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Models.Payments;
using BRARENEX.Workflow.Apis.Models.Shared;
using StatusDto = BRARENEX.Workflow.Apis.Models.Payments.PaymentStatusDto;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IPaymentTransaction
    {
        /// <summary>
        /// PayNow and PaymentNow take and return the same types.
        /// </summary>
        PaymentResponseDto PayNow(PaymentDto paymentDto);

        StatusDto PaymentResponse(string transKey, string responsedata);

        PaymentsDto GetAllPayments(PaymentsSearchDto payment);

        RegisterPaymentsDto RegisterPayment(RegisterPaymentsDto registerpaymentDto);

        StatusDto AdjustInvoiceItems(int userId, int modifiedBy);

        PaymentDto GetPaymentDetails(int paymentId);

        GatewayTransactionsDto GetAllGatewayTransactions(GatewayTransactionsSearchDto searchDto);

        // The forms the payment routes call.
        PaymentResponseDto PaymentNow(PaymentDto paymentDto);

        /// <summary>Handles the gateway's reply, matched to the payment by its transaction key.</summary>
        StatusDto AddPayment(PaymentResponseDto paymentResponseDto);

        /// <summary>
        /// getPaymentDetail differs from GetPaymentDetails only by case and plural, with the same
        /// parameter and return types.
        /// </summary>
        PaymentDto getPaymentDetail(int paymentId);

        GatewayTransactionsDto GetGatewayTransectionsHistory(GatewayTransactionsSearchDto searchDto);
    }
}
