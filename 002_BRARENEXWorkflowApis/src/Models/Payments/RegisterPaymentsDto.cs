using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Common.Helpers;
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.Payments
{
    /// <summary>The status of what was posted.</summary>
    public class PostResponseDto
    {
        public StatusDto Status { get; set; }
    }

    public class RegisterPaymentsDto : StatusDto
    {
        /// <summary>
        /// Logged in api user id
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        /// <summary>
        /// Marked IgnoreDataMember, so callers cannot set it through the data contract; it is
        /// filled in on the service side.
        /// </summary>
        [IgnoreDataMember]
        public int PaymentID { get; set; }

        /// <summary>
        /// Logged in user id
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// Cheque or bank account details below apply depending on the payment type.
        /// </summary>
        public int PaymentTypeId { get; set; }
        public decimal AmountToPay { get; set; }
        public string ChequeNo { get; set; }
        public string BankName { get; set; }
        public string AccountNo { get; set; }
        public string RoutingNo { get; set; }
        [IgnoreDataMember]
        public bool IsRegisteredByAdmin { get; set; }

        /// <summary>A payment of an appointment or a supplier's order (none: a payment of the user's invoices), and the payments it takes the place of.</summary>
        public PaymentDto Payment { get; set; }
        public System.Collections.Generic.List<PaymentDto> DeletedPayments { get; set; }
        public PostResponseDto RegisterStatus { get; set; }
    }
}
