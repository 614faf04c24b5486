namespace BRARENEX.Web.Models.ServerRoles
{
    /// <summary>
    /// Base of the web-server role objects that are only switched on or off (COM objects, index
    /// server catalogs, statistics); no caller reads a member of it.
    /// </summary>
    public class Enabled
    {
    }
}
