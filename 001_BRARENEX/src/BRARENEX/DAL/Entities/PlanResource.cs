using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A resource or an add-on (IsAddon) of a plan, with its quantity and its price per period.
    /// </summary>
    public class PlanResource : BusinessBaseObject
    {
        public int Id { get; set; }
        public int PlanId { get; set; }
        public int ResourceId { get; set; }
        public string Name { get; set; }
        public bool IsAddon { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
    }
}
