using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A plan sold to a customer (UserId) by its owner; NextInvoiceDate is the day its next period is billed.
    /// </summary>
    public class SoldPlan : BusinessBaseObject
    {
        public int Id { get; set; }
        public int PlanId { get; set; }
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public int Quantity { get; set; }
        public string State { get; set; }
        public bool IsDisabled { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime NextInvoiceDate { get; set; }
        public int CreatedBy { get; set; }
    }
}
