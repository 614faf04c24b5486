using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A named right (a resource of the API), grouped by PermissionCategoryGroupId.
    /// </summary>
    public class PermissionCategory : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int PermissionCategoryGroupId { get; set; }
    }
}
