/*
 * Declares reading permission categories and updating their permissions, each in a form without
 * and a form with the acting apiUserId.
 */
using BRARENEX.Workflow.Apis.Models.PermissionCategory;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IPermissionCategoryTransaction
    {
        PermissionCategoriesDto GetAllPermisssionCategories(PermissionCategorySearchDto searchDto);

        StatusDto UpdatePermissions(PermissionCategoryDto permissionsCategoryDto);

        PermissionCategoriesDto GetAllPermisssionCategories(PermissionCategorySearchDto searchDto, int apiUserId);

        StatusDto UpdatePermissions(PermissionCategoryDto permissionsCategoryDto, int apiUserId);
    }
}
