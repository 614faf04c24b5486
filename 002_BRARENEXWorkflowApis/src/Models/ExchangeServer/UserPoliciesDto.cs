/*
 * Request and response shape for a user's Exchange policies on one server role: all OWA and
 * ActiveSync policies, plus the policies assigned to the user.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class UserPoliciesDto
    {
        [Required]
        public int UserId { get; set; }

        /// <summary>
        /// Serializers that honor IgnoreDataMember skip this property, so it is neither read from
        /// nor written to their payloads.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        [Required]
        public int ServerRoleId { get; set; }

        public string PolicyType { get; set; }

        public OWAMailboxPolicyListDto AllOwaPolicies { get; set; }

        public ActiveSyncPoliciesDto AllAsyncPolicies { get; set; }

        public UserPolicyListDto UserAssignedPoliciesList { get; set; }
    }
}
