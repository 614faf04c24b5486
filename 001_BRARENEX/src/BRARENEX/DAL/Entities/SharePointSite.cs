using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A SharePoint site collection of an organization (a subsite when ParentSiteId is set), by its URL.</summary>
    public class SharePointSite : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public int ParentSiteId { get; set; }
        public string SystemName { get; set; }
        public string SiteUrl { get; set; }
        public string Template { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
