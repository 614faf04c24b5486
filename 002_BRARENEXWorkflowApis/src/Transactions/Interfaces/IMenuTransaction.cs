/*
 * Declares two sets of menu operations over the same DTOs. One set lists menu items and lists,
 * adds, updates, reads and deletes custom items; the other does the same for custom menus. They
 * differ on update and delete. UpdateCustomItems takes only the DTO and DeleteCustomItem also
 * takes an acting user. UpdateCustomMenuItem takes the id apart from the DTO, and DeleteCustomMenu
 * takes only the id.
 */
using BRARENEX.Workflow.Apis.Models.CustomMenu;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IMenuTransaction
    {
        MenuItemsDto GetAllItems(MenuItemSearchDto input);

        CustomMenusDto GetAllCustomItems(CustomMenuSearchDto input);

        CustomMenuDto AddMenuCustomItems(CustomMenuDto menuItem);

        StatusDto UpdateCustomItems(CustomMenuDto menuItem);

        CustomMenuDto GetCustomItemDetails(int menuItemId);

        StatusDto DeleteCustomItem(int menuItemId, int apiUserId);

        MenuItemsDto GetAllMenuItems(MenuItemSearchDto input);

        CustomMenusDto GetAllCustomMenus(CustomMenuSearchDto input);

        CustomMenuDto AddCustomMenu(CustomMenuDto menuItem);

        StatusDto UpdateCustomMenuItem(int menuItemId, CustomMenuDto menuItem);

        CustomMenuDto GetCustomMenuItemDetails(int menuItemId);

        StatusDto DeleteCustomMenu(int menuItemId);
    }
}
