using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A tax of an owner for customers of one state (or every state when State is empty), at Rate percent.
    /// </summary>
    public class TaxRule : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OwnerId { get; set; }
        public string TaxName { get; set; }
        public string TaxDescription { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public decimal Rate { get; set; }
        public bool IsDisabled { get; set; }
    }
}
