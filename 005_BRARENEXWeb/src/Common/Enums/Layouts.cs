/*
 * Layout kinds with explicit values from 0 (List) to 8 (Browse).
 */
namespace BRARENEX.Web.Common.Enums
{
    public enum Layouts
    {
        List = 0,
        Detail = 1,
        Login = 2,
        Edit = 3,
        Menu = 4,
        Home = 5,
        Dialog = 6,
        Error = 7,
        Browse = 8
    }
}
