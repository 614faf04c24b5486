/*
 * Groups ServerIpModel entries in one list beside the members inherited from StatusModel.
 */
namespace BRARENEX.Web.Models.ServerRoles
{
    using System.Collections.Generic;
    using BRARENEX.Web.Models.Shared;

    public class ServerIpsModel: StatusModel
    {
        #region Properties

        public IList<ServerIpModel> ServerIpsList { get; set; }
        
        #endregion
    }
}
