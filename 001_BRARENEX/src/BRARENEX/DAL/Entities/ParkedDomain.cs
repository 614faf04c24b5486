using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A parked domain or a host header of a website: another binding of its site on the web server.
    /// </summary>
    public class ParkedDomain : BusinessBaseObject
    {
        public int Id { get; set; }
        public int WebsiteId { get; set; }
        public string Name { get; set; }
        /// <summary>A host header of the website rather than a parked domain.</summary>
        public bool IsHostHeader { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
