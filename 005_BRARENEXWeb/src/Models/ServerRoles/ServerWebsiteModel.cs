/*
 * Pairs a website name with a server id, as one item of ServerWebsitesModel.
 */
namespace BRARENEX.Web.Models.ServerRoles
{
    public class ServerWebsiteModel
    {
        #region Properties

        public int ServerId { get; set; }

        public string WebsiteName { get; set; }

        #endregion
    }
}
