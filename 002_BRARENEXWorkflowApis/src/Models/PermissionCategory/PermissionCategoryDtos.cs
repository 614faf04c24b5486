using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.PermissionCategory
{
    /// <summary>
    /// A permission category (a named right of the API, by controller name) and what one user role
    /// may do with it: input (create, update, delete), output (read) and print.
    /// </summary>
    public class PermissionCategoryDto : StatusDto
    {
        public int PermissionCategoryId { get; set; }

        public string CategoryName { get; set; }

        public int PermissionCategoryGroupId { get; set; }

        public int UserRoleId { get; set; }

        public bool AllocatedInput { get; set; }

        public bool AllocatedOutput { get; set; }

        public bool AllocatedPrint { get; set; }

        public bool EditOnly { get; set; }

        public bool EditOnlyPrint { get; set; }

        /// <summary>Several categories updated at once for the same role (UpdatePermissions).</summary>
        public List<PermissionCategoryDto> Permissions { get; set; }
    }

    public class PermissionCategoriesDto : StatusDto
    {
        public List<PermissionCategoryDto> PermissionCategories { get; set; }

        public int TotalRecords { get; set; }
    }

    /// <summary>The categories of a group, with the allocations of the given role.</summary>
    public class PermissionCategorySearchDto : PaginationDto
    {
        public int UserRoleId { get; set; }

        public int? PermissionCategoryGroupId { get; set; }

        public string CategoryName { get; set; }
    }

    /// <summary>Permission category names to check for a user at once.</summary>
    public class PermissionsInBulkDto
    {
        public List<string> Permissions { get; set; }

        public int UserId { get; set; }

        public bool IsLogin { get; set; }

        public bool IsReseller { get; set; }
    }
}
