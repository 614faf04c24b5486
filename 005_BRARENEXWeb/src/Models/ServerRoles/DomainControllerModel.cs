/*
 * Pairs a server id with a name; DomainControllersModel holds a list of these items.
 */
namespace BRARENEX.Web.Models.ServerRoles
{
    public class DomainControllerModel
    {
        #region Properties

        public int ServerId { get; set; }
        
        public string Name { get; set; }

        #endregion
    }
}
