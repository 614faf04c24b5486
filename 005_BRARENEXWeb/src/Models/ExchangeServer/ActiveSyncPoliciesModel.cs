/*
 * Carries a list of ActiveSync policies alongside a server role id, plus the status fields from
 * StatusModel.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.ExchangeServer
{
    public class ActiveSyncPoliciesModel : StatusModel
    {
        public IList<ActiveSyncPolicyModel> ActiveSyncPolicies { get; set; }

        public int ServerRoleId { get; set; }
    }
}
