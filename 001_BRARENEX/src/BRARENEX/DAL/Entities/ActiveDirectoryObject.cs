using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A user, contact or group (ObjectType, as the API's ActiveDirectoryObjectType) made in an
    /// organization's directory, by its distinguished name there.
    /// </summary>
    public class ActiveDirectoryObject : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public int ObjectType { get; set; }
        public string SystemName { get; set; }
        public string DisplayName { get; set; }
        public string DistinguishedName { get; set; }
        public string UPN { get; set; }
        public string Email { get; set; }
        public string OuPath { get; set; }
        public bool IsDisabled { get; set; }
        public int OwnerId { get; set; }
        public int AddedBy { get; set; }
        public DateTime DateAdded { get; set; }

        // The object as the first commit's transaction records it: its product (AdObjectType), the
        // server it is reached through, its title, its related object and whether it was removed.
        public int AdObjectTypeId { get; set; }
        public int EndpointId { get; set; }
        public string Title { get; set; }
        public string ExternalId { get; set; }
        public bool Removed { get; set; }
    }
}
