using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A component of a catalogue entry.
    /// </summary>
    public class CResourceResourceComponent : BusinessBaseObject
    {
        public int Id { get; set; }
        public int CResourceId { get; set; }
        public CResource CResource { get; set; }
        public string ResourceTypeName { get; set; }
        public int OrganizationalImportance { get; set; }
        public int? ResourceSequence { get; set; }
        public int? NextSequence { get; set; }
        public int? PreviousSequence { get; set; }
        public int? OverridenBy { get; set; }
        /// <summary>The time of the override as a UTC "o" string.</summary>
        public string OverridenTime { get; set; }
    }
}
