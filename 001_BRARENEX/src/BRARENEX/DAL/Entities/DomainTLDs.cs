/*
 * Mapped to a table named DomainTLDs after the class; Id is its generated key and
 * DomainRegistrantId a plain int with no mapped association.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A TLD sold through a registrant.
    /// </summary>
    public class DomainTLDs : BusinessBaseObject
    {
        public int Id { get; set; }

        public string TLDName { get; set; }

        public string Description { get; set; }

        public int DomainRegistrantId { get; set; }

        public bool IsActive { get; set; }

        public int CreatedBy { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
