using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class O365Subscription : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string ProductId { get; set; }
        public int? OfferId { get; set; }
        public int? AddOnOfferId { get; set; }
        public int? ParentSubscriptionId { get; set; }
        public int Quantity { get; set; }
        public string OrderId { get; set; }
        public bool IsActive { get; set; }
    }
}
