using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A resource (mailbox, storage...) of a component.
    /// </summary>
    public class Resource : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ProviderResourceId { get; set; }
        public int? ComponentId { get; set; }
        public int Divisor { get; set; }
        public int MaxQty { get; set; }
        public bool? InvHoLstQtyAvail { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public int OwnerId { get; set; }
        public decimal Price { get; set; }
        public bool IsDisabled { get; set; }
        /// <summary>The e-mail of the reseller that the Office 365 sync matches a resource by (not stored).</summary>
        [LinqToDB.Mapping.NotColumn]
        public string Email { get; set; }
        public ResourceComponent Component { get; set; }
        public List<CResourceResource> CResourceResources { get; set; }
    }
}
