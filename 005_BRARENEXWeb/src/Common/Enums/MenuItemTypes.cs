/*
 * Menu item categories; values are implicit (All is 0, UserAcNavigation 3).
 */
namespace BRARENEX.Web.Common.Enums
{
    public enum MenuItemTypes
    {
        All,
        SideMenu,
        ConfigNavigation,
        UserAcNavigation
    }
}
