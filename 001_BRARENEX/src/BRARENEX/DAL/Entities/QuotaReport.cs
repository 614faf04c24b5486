/*
 * Records how much an owner holds of one catalogue resource link, optionally narrowed to a
 * component, with its quota ceiling.
 */
using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// What an owner holds of a catalogue resource link.
    /// </summary>
    public class QuotaReport : BusinessBaseObject
    {
        public int Id { get; set; }
        public int AppOwnerId { get; set; }
        public int CResourceResourceId { get; set; }
        /// <summary>
        /// Nullable, so a report need not name any component.
        /// </summary>
        public int? CResourceComponentId { get; set; }
        /// <summary>
        /// Kept as text, unlike the integer QuotaMax.
        /// </summary>
        public string Quantities { get; set; }
        public int QuotaMax { get; set; }
        public CResourceResourceComponent CResourceComponent { get; set; }
    }
}
