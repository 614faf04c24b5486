/*
 * Carries a transaction id, two separate decimal amounts and a currency code as plain properties.
 */
namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class HookTransactionDto
    {
        public string TransactionId { get; set; }

        public decimal AmountToPay { get; set; }

        public decimal GatewayAmount { get; set; }

        public string CurrencyCode { get; set; }
    }
}
