using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class BandWidthUsage : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string ModuleName { get; set; }
        public int RecordId { get; set; }
        public int ServerRoleId { get; set; }
        public double UsageQuantity { get; set; }
        public DateTime Date { get; set; }
        /// <summary>The size the item had when this usage was read (the next reading's usage is what it grew by since).</summary>
        public double Reading { get; set; }
    }
}
