/*
 * Menu data models: a status-bearing list of menu items, each with a parent item id, display text,
 * URL, language tag, styling and resource fields, plus a search model holding a user, a menu type
 * and a role flag.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.User
{
    public class MenuItemsModel : StatusModel
    {
        public IList<MenuItemModel> MenuItems { get; set; }
    }

    public class MenuItemModel : StatusModel
    {
        public int MenuItemId { get; set; }
        public int ParentMenuItemId { get; set; }
        public string SystemName { get; set; }
        public string DisplayName { get; set; }
        public string Url { get; set; }
        public string LanguageTag { get; set; }
        public string CssClasses { get; set; }
        public string ResourceId { get; set; }

        /// <summary>
        /// Links the item by id to a hosting service and a user.
        /// </summary>
        public int HostingServiceId { get; set; }
        public int UserId { get; set; }
    }

    public class MenuItemSearchModel
    {
        public int UserId { get; set; }
        public string MenuType { get; set; }
        /// <summary>
        /// Starts false unless a caller sets it.
        /// </summary>
        public bool ManageableInRole { get; set; } = false;
    }
}
