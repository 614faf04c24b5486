/*
 * Maps one Office 365 offer record: its offer code, name and category, the server role and owner
 * it belongs to, and its price per billing cycle.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>An Office 365 offer sold on a server role, by category.</summary>
    public class Office365Offer : BusinessBaseObject
    {
        public int Id { get; set; }
        /// <summary>
        /// A string code, separate from the integer row key Id.
        /// </summary>
        public string OfferId { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public decimal Price { get; set; }
        public string BillingCycle { get; set; }
    }
}
