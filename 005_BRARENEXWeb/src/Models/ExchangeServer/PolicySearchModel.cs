/*
 * Holds policy search input: a server role id, a user id and a sync flag.
 */
using System.Web;

namespace BRARENEX.Web.Models.ExchangeServer
{
    public class PolicySearchModel
    {
        public int ServerRoleId { get; set; }

        public int UserId { get; set; }

        public bool SyncPolicies { get; set; }
    }
}
