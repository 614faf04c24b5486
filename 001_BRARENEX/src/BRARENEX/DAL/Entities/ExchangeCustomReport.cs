using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ExchangeCustomReport : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ReportId { get; set; }
        public string ReportName { get; set; }
        public long CustomerId { get; set; }
        public bool Active { get; set; }
        public bool IsDeleted { get; set; }
        public int CreatedBy { get; set; }
        public DateTime AddedDate { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
