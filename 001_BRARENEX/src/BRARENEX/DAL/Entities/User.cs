using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A panel user. Password holds the password as the API receives it at sign-in. RoleId is the user's UserRole; IsHost marks the host administrator.
    /// </summary>
    public class User : BusinessBaseObject
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public int RoleId { get; set; }
        /// <summary>The role under the name the permission checks read (not a column of its own).</summary>
        public int UserRoleId => RoleId;
        public int OwnerId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool? IsHost { get; set; }
        public bool IsActive { get; set; }
        public string Description { get; set; }
        public string DescriptionType { get; set; }
        /// <summary>The hash a password request mailed, until the request is confirmed.</summary>
        public string PasswordResetHash { get; set; }
        public UserRole Role { get; set; }
        public UserOrganizationPortalSetting UserOrganizationPortalSetting { get; set; }
    }
}
