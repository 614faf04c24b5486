namespace BRARENEX.Web.Models.ServerRoles
{
    using System.Collections.Generic;
    using BRARENEX.Web.Models.Shared;

    /// <summary>
    /// Groups ServerWebsiteModel entries in one list beside the members inherited from StatusModel.
    /// </summary>
    public class ServerWebsitesModel: StatusModel
    {
        #region Properties

        public IList<ServerWebsiteModel> ServerWebsitesList { get; set; }

        #endregion
    }
}
