using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class BillingConfig : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OwnerId { get; set; }
        public int BillingStatus { get; set; }
        public bool TaxStatus { get; set; }
        public bool GatewayStatus { get; set; }
        public int InvoiceDueDays { get; set; }
        public int CurrencyId { get; set; }
        public string CurrencyCode { get; set; }
    }
}
