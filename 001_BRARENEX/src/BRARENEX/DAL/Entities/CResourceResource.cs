using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// The link of a catalogue entry to a resource, with its quota and divisor.
    /// </summary>
    public class CResourceResource : BusinessBaseObject
    {
        public int Id { get; set; }
        public int CResourceId { get; set; }
        public int ResourceId { get; set; }
        public int Divisor { get; set; }
        public int QuotaMax { get; set; }

        // The catalogue columns the first commit's CResourceTransaction reads and writes.
        public string PayloadSchema { get; set; }
        public string PayloadSchemaChecksum { get; set; }
        public bool IsActive { get; set; } = true;
        public bool InActive { get; set; }
        public int? ParentId { get; set; }
        public string CResourceTypeResourceTypeCode { get; set; }
        public List<CResourceResourceComponent> CResourceResourceComponents { get; set; } = new List<CResourceResourceComponent>();
        public CResource CResource { get; set; }
        public Resource Resource { get; set; }
    }
}
