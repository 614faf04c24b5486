/*
 * Serves the panel's fixed menu items and the custom menu items users add. Each operation opens a
 * UnitOfWorkScope and builds a fresh UnitOfWork repository inside it. It calls Complete only on
 * the success path, so a not-found return leaves the scope uncompleted. Reads filter, count and
 * page a queryable, and writes map between CustomMenuDto and CustomMenu through the shared Copy
 * and ToDto helpers. Several public methods only forward to a sibling, so both interface names
 * give the same result.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.CustomMenu;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The panel's menu items (MenuItem rows, read only) and the custom menu items users add
    /// (CustomMenu rows). An unknown custom item answers 404 in Code.
    /// </summary>
    public class MenuTransaction : TransactionBase, IMenuTransaction
    {
        public MenuTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public MenuItemsDto GetAllItems(MenuItemSearchDto input)
        {
            // A null search is replaced by an empty one, so both filters below are skipped and
            // every row is counted.
            input = input ?? new MenuItemSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<MenuItem>().AsQueryable();
                if (!string.IsNullOrEmpty(input.Name))
                {
                    // Matches part of the name, and an empty string skips the filter entirely
                    // instead of being passed to Contains.
                    query = query.Where(x => x.Name.Contains(input.Name));
                }
                // A null ParentId means any parent, while a value keeps only that parent's direct
                // children.
                if (input.ParentId != null)
                {
                    query = query.Where(x => x.ParentId == input.ParentId);
                }
                // Counted before paging, so TotalRecords is the size of the whole filtered set: 45
                // matches shown 20 to a page still report 45.
                var total = query.Count();
                // Ordering by Id before Page gives the paged query a fixed order, so consecutive
                // pages neither repeat nor skip rows.
                var items = Page(query.OrderBy(x => x.Id), input).ToList();
                scope.Complete();
                return new MenuItemsDto
                {
                    MenuItems = items.Select(x => new MenuItemDto { MenuItemId = x.Id, Name = x.Name, Url = x.Url, ParentId = x.ParentId }).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        public MenuItemsDto GetAllMenuItems(MenuItemSearchDto input)
        {
            return GetAllItems(input);
        }

        /// <summary>
        /// Same shape as GetAllItems but over CustomMenu rows, filtering on DisplayName instead of
        /// Name.
        /// </summary>
        public CustomMenusDto GetAllCustomItems(CustomMenuSearchDto input)
        {
            input = input ?? new CustomMenuSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<CustomMenu>().AsQueryable();
                if (!string.IsNullOrEmpty(input.DisplayName))
                {
                    query = query.Where(x => x.DisplayName.Contains(input.DisplayName));
                }
                if (input.ParentId != null)
                {
                    query = query.Where(x => x.ParentId == input.ParentId);
                }
                var total = query.Count();
                // SortOrder sets the display order and Id breaks ties: two items with SortOrder 1
                // and ids 5 and 3 come back as 3, then 5.
                var items = Page(query.OrderBy(x => x.SortOrder).ThenBy(x => x.Id), input).ToList();
                scope.Complete();
                return new CustomMenusDto
                {
                    CustomMenus = items.Select(ToDto).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        public CustomMenusDto GetAllCustomMenus(CustomMenuSearchDto input)
        {
            return GetAllCustomItems(input);
        }

        public CustomMenuDto AddMenuCustomItems(CustomMenuDto menuItem)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // CreatedBy and CreatedDate, in local server time, are set only here, and Copy
                // never touches them, so later updates keep the original creator.
                var item = new CustomMenu { CreatedBy = menuItem.ApiUserId, CreatedDate = DateTime.Now };
                Copy(menuItem, item);
                new UnitOfWork().Repository<CustomMenu>().Add(item);
                scope.Complete();
                // The DTO is built from the entity after Add, and ApiUserId comes back through
                // CreatedBy.
                return ToDto(item);
            }
        }

        public CustomMenuDto AddCustomMenu(CustomMenuDto menuItem)
        {
            return AddMenuCustomItems(menuItem);
        }

        public StatusDto UpdateCustomItems(CustomMenuDto menuItem)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var items = new UnitOfWork().Repository<CustomMenu>();
                // The row is looked up by the MenuItemId in the DTO, and a missing row answers 404
                // without completing the scope.
                var item = items.Get(menuItem.MenuItemId);
                if (item == null)
                {
                    return Status(HttpStatusCode.NotFound, "custom menu item not found");
                }
                Copy(menuItem, item);
                items.Update(item);
                scope.Complete();
                return Status(HttpStatusCode.OK, "custom menu item updated");
            }
        }

        public StatusDto UpdateCustomMenuItem(int menuItemId, CustomMenuDto menuItem)
        {
            // The id argument overwrites any MenuItemId in the body, which changes the caller's
            // DTO before the update runs.
            menuItem.MenuItemId = menuItemId;
            return UpdateCustomItems(menuItem);
        }

        public CustomMenuDto GetCustomItemDetails(int menuItemId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var item = new UnitOfWork().Repository<CustomMenu>().Get(menuItemId);
                scope.Complete();
                // An unknown id still returns a CustomMenuDto that echoes the requested id with
                // Code 404 and Success left unset, so callers must check Code, not null.
                return item == null
                    ? new CustomMenuDto { MenuItemId = menuItemId, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "custom menu item not found" }
                    : ToDto(item);
            }
        }

        public CustomMenuDto GetCustomMenuItemDetails(int menuItemId)
        {
            return GetCustomItemDetails(menuItemId);
        }

        public StatusDto DeleteCustomItem(int menuItemId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var items = new UnitOfWork().Repository<CustomMenu>();
                // Deletes by id alone, and a missing row answers 404 without completing the scope.
                var item = items.Get(menuItemId);
                if (item == null)
                {
                    return Status(HttpStatusCode.NotFound, "custom menu item not found");
                }
                items.Delete(item);
                scope.Complete();
                return Status(HttpStatusCode.OK, "custom menu item deleted");
            }
        }

        public StatusDto DeleteCustomMenu(int menuItemId)
        {
            return DeleteCustomItem(menuItemId, 0);
        }

        /// <summary>
        /// Copies only the editable fields, so Id, CreatedBy and CreatedDate stay as they are on
        /// the entity.
        /// </summary>
        private static void Copy(CustomMenuDto dto, CustomMenu item)
        {
            item.DisplayName = dto.DisplayName;
            item.Url = dto.Url;
            item.ParentId = dto.ParentId;
            item.SortOrder = dto.SortOrder;
            item.OpenInNewWindow = dto.OpenInNewWindow;
        }

        /// <summary>
        /// Every mapped item reports Code 200 and Success true, and ApiUserId is filled from
        /// CreatedBy.
        /// </summary>
        private static CustomMenuDto ToDto(CustomMenu item)
        {
            return new CustomMenuDto
            {
                MenuItemId = item.Id,
                DisplayName = item.DisplayName,
                Url = item.Url,
                ParentId = item.ParentId,
                SortOrder = item.SortOrder,
                OpenInNewWindow = item.OpenInNewWindow,
                ApiUserId = item.CreatedBy,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }
    }
}
