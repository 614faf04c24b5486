/*
 * Wraps a list of FtpSiteModel items beside the members it inherits from StatusModel.
 */
namespace BRARENEX.Web.Models.ServerRoles
{
    using System.Collections.Generic;
    using BRARENEX.Web.Models.Shared;

    public class FtpSitesModel : StatusModel
    {
        #region Properties

        public IList<FtpSiteModel> FtpSites { get; set; }
        
        #endregion
    }
}
