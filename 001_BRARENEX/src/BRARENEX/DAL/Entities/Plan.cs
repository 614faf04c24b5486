using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A hosting plan of an owner (host or reseller): its price per period and the resources and add-ons it holds (PlanResource).
    /// </summary>
    public class Plan : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public int OwnerId { get; set; }
        public decimal Price { get; set; }
        public int Period { get; set; }
        public string SubscriptionType { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsItemRecurringDuration { get; set; }
        public int UsageCount { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
