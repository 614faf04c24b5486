/*
 * Pairs a default ActiveSync policy name with a server role id.
 */
using System.Web;

namespace BRARENEX.Web.Models.ExchangeServer
{
    public class DefaultActiveSyncPolicyModel
    {
        public string Name { get; set; }

        public int ServerRoleId { get; set; }
    }
}
