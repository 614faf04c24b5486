/*
 * Implicit values: Logout is 0 and Alert is 1; reordering changes them.
 */
namespace BRARENEX.Web.Common.Enums
{
    public enum PermissionActions
    {
        Logout,
        Alert
    }
}
