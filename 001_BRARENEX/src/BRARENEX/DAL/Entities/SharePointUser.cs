using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A user of a SharePoint site, by login name, and when the panel last acted for it there.</summary>
    public class SharePointUser : BusinessBaseObject
    {
        public int Id { get; set; }
        public int SiteId { get; set; }
        public string LoginName { get; set; }
        public DateTime? LastServiceLogin { get; set; }
    }
}
