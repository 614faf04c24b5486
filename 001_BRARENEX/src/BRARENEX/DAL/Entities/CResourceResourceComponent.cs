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
    }
}
