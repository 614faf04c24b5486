using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A product item counted against a quota report.
    /// </summary>
    public class QuotaProductItem : BusinessBaseObject
    {
        public int Id { get; set; }
        public int QuotaReportId { get; set; }
        public int Quantity { get; set; }
        public int ProductDivisor { get; set; }
        public int QuotaMax { get; set; }
    }
}
