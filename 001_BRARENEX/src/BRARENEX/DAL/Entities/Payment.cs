using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A payment of an invoice: through a gateway (Channel, TransactionKey; paid once the gateway confirms) or registered by hand.
    /// </summary>
    public class Payment : BusinessBaseObject
    {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public int UserId { get; set; }
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        public string Status { get; set; }
        public string Channel { get; set; }
        public string TransactionKey { get; set; }
        public string ChannelResponse { get; set; }
        public string Notes { get; set; }
        public int CreatedBy { get; set; }
    }
}
