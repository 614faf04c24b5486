/*
 * Wraps a list of DomainControllerModel items beside whatever StatusModel adds; the list stays
 * null until a caller assigns it.
 */
namespace BRARENEX.Web.Models.ServerRoles
{
    using System.Collections.Generic;
    using BRARENEX.Web.Models.Shared;

    public class DomainControllersModel : StatusModel
    {
        #region Properties

        public IList<DomainControllerModel> DomainControllersList { get; set; }
        
        #endregion
    }
}
