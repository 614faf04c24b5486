/*
 * Ties a role (RoleId) to a permission category (PermissionCategoryId) through five independent
 * flags. PermissionCategory is the category that id names. UserPermission carries the same five
 * flags for a single user.
 */
using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// What a role may do with a permission category.
    /// </summary>
    public class PermissionCategoryPermissions : BusinessBaseObject
    {
        public int Id { get; set; }
        public int PermissionCategoryId { get; set; }
        public int RoleId { get; set; }
        public bool AllocatedInput { get; set; }
        public bool AllocatedOutput { get; set; }
        public bool AllocatedPrint { get; set; }
        public bool EditOnly { get; set; }
        public bool EditOnlyPrint { get; set; }
        public PermissionCategory PermissionCategory { get; set; }
    }
}
