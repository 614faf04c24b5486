/*
 * A role's id and name only; PermissionCategoryPermissions refers to it through RoleId.
 */
using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A role name.
    /// </summary>
    public class Roles : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
