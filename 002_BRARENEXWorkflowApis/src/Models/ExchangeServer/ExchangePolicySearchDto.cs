/*
 * Search criteria for Exchange policies: server role, keyword, requesting user, and a SyncPolicies
 * flag.
 */
namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangePolicySearchDto
    {
        public int ServerRoleId { get; set; }

        public string Keyword { get; set; }

        public int UserId { get; set; }

        public bool SyncPolicies { get; set; }
    }
}
