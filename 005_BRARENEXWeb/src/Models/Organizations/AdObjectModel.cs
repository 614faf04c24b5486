namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>
    /// Adds the object's distinguished name, so a row can point to a single entry.
    /// </summary>
    public class AdObjectModel : AdObject
    {
        public string ObjectDN { get; set; }
        /// <summary>The group the object is made a member of.</summary>
        public string DistinguishedName { get; set; }
        // The object tree's and the object pages' names
        public string Id { get; set; }
        public string NodeId { get; set; }
        public string Name { get; set; }
        public string ObjectClass { get; set; }
        public string ParentOuId { get; set; }
        public string UserOuId { get; set; }
        public string Guid { get; set; } = string.Empty;
        public string ReturnObjectType { get; set; }
        public string ParentOuObjectId { get; set; }
        public string ParentAdObjectId { get; set; }
        public string ParentOuName { get; set; }
        public string OrgName { get; set; }
        public string OrganizationContext { get; set; }
        public string LithiumAccountType { get; set; }
        public string ServerRoles { get; set; }
        public string ServerType { get; set; }
        /// <summary>In a group's member list sent to the API: true to add the object, false to remove it.</summary>
        public bool IsActive { get; set; }
    }
}
