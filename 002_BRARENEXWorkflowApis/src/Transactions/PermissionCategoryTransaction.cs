/*
 * Reads and writes permission categories and the per-role grants on them.
 * GetAllPermisssionCategories filters and pages the categories. It then loads only the grants of
 * the requested role for the categories on that page, and ToDto merges each category with its
 * grant. UpdatePermissions finds or creates one grant row per category and role, then overwrites
 * its five flags. AddMissingCategories is static and needs no instance: it inserts a row for every
 * given name that has none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.PermissionCategory;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Permission categories (PermissionCategory rows, the rights ValidateRights checks by
    /// controller name) and the grants of a user role on them (PermissionCategoryPermissions).
    /// </summary>
    public class PermissionCategoryTransaction : TransactionBase, IPermissionCategoryTransaction
    {
        public PermissionCategoryTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Returns the page of categories with the role's flags filled in, and TotalRecords with
        /// the number of matches before paging. A null search is treated as an empty one, so every
        /// category is listed and no role is filtered on.
        /// </summary>
        public PermissionCategoriesDto GetAllPermisssionCategories(PermissionCategorySearchDto searchDto)
        {
            searchDto = searchDto ?? new PermissionCategorySearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var query = uow.Repository<PermissionCategory>().AsQueryable();
                if (searchDto.PermissionCategoryGroupId != null)
                {
                    query = query.Where(x => x.PermissionCategoryGroupId == searchDto.PermissionCategoryGroupId);
                }
                if (!string.IsNullOrEmpty(searchDto.CategoryName))
                {
                    // Contains matches anywhere in the name, so "Plan" also matches "SoldPlan".
                    query = query.Where(x => x.Name.Contains(searchDto.CategoryName));
                }
                // The count is taken before paging, so TotalRecords counts every match and not
                // only the rows returned.
                var total = query.Count();
                var categories = Page(query.OrderBy(x => x.Id), searchDto).ToList();
                var ids = categories.Select(x => x.Id).ToList();
                // Grants are read only for the ids on this page, so a large table is never loaded
                // in full.
                var grants = uow.Repository<PermissionCategoryPermissions>()
                    .Where(x => x.RoleId == searchDto.UserRoleId && ids.Contains(x.PermissionCategoryId)).ToList();
                scope.Complete();
                return new PermissionCategoriesDto
                {
                    PermissionCategories = categories.Select(x => ToDto(x, searchDto.UserRoleId, grants.FirstOrDefault(g => g.PermissionCategoryId == x.Id))).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        public PermissionCategoriesDto GetAllPermisssionCategories(PermissionCategorySearchDto searchDto, int apiUserId)
        {
            // The apiUserId is not used, so this overload gives the same answer as the one above.
            return GetAllPermisssionCategories(searchDto);
        }

        /// <summary>
        /// Sets the role's grant on each category given (the input itself, or each of its
        /// Permissions for the input's UserRoleId), found by id or else by name.
        /// </summary>
        public StatusDto UpdatePermissions(PermissionCategoryDto permissionsCategoryDto)
        {
            // A null Permissions list means the input carries a single category, so the input
            // itself is processed as that one item.
            var items = permissionsCategoryDto.Permissions ?? new List<PermissionCategoryDto> { permissionsCategoryDto };
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var grants = uow.Repository<PermissionCategoryPermissions>();
                foreach (var item in items)
                {
                    // The id is tried first. The name is used only when the id is 0: for example,
                    // id 0 with name "Plans" finds the category named "Plans", while id 5 never
                    // falls back to its name.
                    var category = uow.Repository<PermissionCategory>()
                        .FirstOrDefault(x => x.Id == item.PermissionCategoryId || (item.PermissionCategoryId == 0 && x.Name == item.CategoryName));
                    if (category == null)
                    {
                        // Processing stops at the first category that is missing, before
                        // scope.Complete is called.
                        return Status(HttpStatusCode.NotFound, "permission category not found: " + (item.CategoryName ?? item.PermissionCategoryId.ToString()));
                    }
                    // An item's own role wins when it is positive. Otherwise the outer input's
                    // UserRoleId applies; for example, an item with role 0 under an input with
                    // role 3 is written for role 3.
                    var roleId = item.UserRoleId > 0 ? item.UserRoleId : permissionsCategoryDto.UserRoleId;
                    var grant = grants.FirstOrDefault(x => x.PermissionCategoryId == category.Id && x.RoleId == roleId)
                        ?? new PermissionCategoryPermissions { PermissionCategoryId = category.Id, RoleId = roleId };
                    grant.AllocatedInput = item.AllocatedInput;
                    grant.AllocatedOutput = item.AllocatedOutput;
                    grant.AllocatedPrint = item.AllocatedPrint;
                    grant.EditOnly = item.EditOnly;
                    grant.EditOnlyPrint = item.EditOnlyPrint;
                    // An Id of 0 marks a grant built just above and not yet stored, so it is
                    // added; a grant that was found is updated.
                    if (grant.Id == 0)
                    {
                        grants.Add(grant);
                    }
                    else
                    {
                        grants.Update(grant);
                    }
                }
                scope.Complete();
                return Status(HttpStatusCode.OK, "permissions updated");
            }
        }

        public StatusDto UpdatePermissions(PermissionCategoryDto permissionsCategoryDto, int apiUserId)
        {
            return UpdatePermissions(permissionsCategoryDto);
        }

        /// <summary>
        /// Adds a category for each name that has none: the rights ValidateRights checks by
        /// controller name, made at start so that roles can be granted them.
        /// </summary>
        public static void AddMissingCategories(IEnumerable<string> names)
        {
            // The schema is ensured before any read, so this can run at startup against an empty
            // database.
            DatabaseSchema.EnsureCreated();
            using (var scope = new UnitOfWorkScope())
            {
                var categories = new UnitOfWork().Repository<PermissionCategory>();
                var existing = categories.Select(x => x.Name).ToList();
                // Except uses default string equality, which is ordinal and case-sensitive.
                // "Plans" therefore exists already only if a row is named exactly "Plans"; a row
                // named "plans" does not count. Names that repeat in the input are added once.
                foreach (var name in names.Except(existing).Distinct().ToList())
                {
                    categories.Add(new PermissionCategory { Name = name });
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// A null grant maps every flag to false, since null == true is false.
        /// </summary>
        private static PermissionCategoryDto ToDto(PermissionCategory category, int roleId, PermissionCategoryPermissions grant)
        {
            return new PermissionCategoryDto
            {
                PermissionCategoryId = category.Id,
                CategoryName = category.Name,
                PermissionCategoryGroupId = category.PermissionCategoryGroupId,
                UserRoleId = roleId,
                AllocatedInput = grant?.AllocatedInput == true,
                AllocatedOutput = grant?.AllocatedOutput == true,
                AllocatedPrint = grant?.AllocatedPrint == true,
                EditOnly = grant?.EditOnly == true,
                EditOnlyPrint = grant?.EditOnlyPrint == true
            };
        }
    }
}
