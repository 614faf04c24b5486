using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A component resources belong to, of one provider type.
    /// </summary>
    public class ResourceComponent : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ResourceProviderType { get; set; }
    }
}
