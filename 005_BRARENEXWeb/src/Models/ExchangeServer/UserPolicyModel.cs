/*
 * Holds one user policy entry beside StatusModel's members: its own id, the user and server role
 * ids, and its name and type as strings.
 */
namespace BRARENEX.Web.Models.ExchangeServer
{
    using BRARENEX.Web.Models.Shared;

    public class UserPolicyModel: StatusModel
    {
        public int ExchangeUserPolicyId { get; set; }

        public int UserId { get; set; }

        public string PolicyName { get; set; }

        public string PolicyType { get; set; }

        public int ServerRoleId { get; set; }
    }
}
