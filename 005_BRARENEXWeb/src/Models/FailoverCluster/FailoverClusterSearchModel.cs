/*
 * Holds search fields for failover clusters beside PaginationModel's members: id, display name,
 * failover IP and server role id. The constructor does nothing.
 */
namespace BRARENEX.Web.Models.FailoverCluster
{
    using BRARENEX.Web.Models.Shared;

    public class FailoverClusterSearchModel : PaginationModel
    {
        public FailoverClusterSearchModel()
        {
        }

        public int FailoverClusterId { get; set; }

        public string DisplayName { get; set; }

        public string FailoverIp { get; set; }

        public int ServerRoleId { get; set; }
    }
}
