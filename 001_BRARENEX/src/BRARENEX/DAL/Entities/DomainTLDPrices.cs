using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// The price of a TLD for a number of years, for registration or renewal.
    /// </summary>
    public class DomainTLDPrices : BusinessBaseObject
    {
        public int Id { get; set; }

        public int DomainTLDsId { get; set; }

        public int Year { get; set; }

        public decimal Price { get; set; }

        public bool IsRenewPrice { get; set; }
    }
}
