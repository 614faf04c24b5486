using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// An add-on (the Resource of ResourceId) sold to the customer (UserId) of a sold plan, by its
    /// seller (OwnerId), with the invoice that billed it.
    /// </summary>
    public class Addon : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ResourceId { get; set; }
        public int SoldPlanId { get; set; }
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public int Quantity { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public bool IsPriceRequired { get; set; }
        public int NumberOfTickets { get; set; }
        public string CustomSku { get; set; }
        public int? SiteId { get; set; }
        public int InvoiceId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
