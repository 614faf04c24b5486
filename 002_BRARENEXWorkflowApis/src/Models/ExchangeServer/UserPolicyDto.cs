/*
 * One policy assigned to one user, linked by ExchangeUserPolicyId to a server role and policy
 * type.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class UserPolicyDto : StatusDto
    {
        public int ExchangeUserPolicyId { get; set; }

        [Required]
        public int UserId { get; set; }

        /// <summary>
        /// PolicyName is the only required reference member, so a null name fails validation.
        /// </summary>
        [Required]
        public string PolicyName { get; set; }

        public string PolicyType { get; set; }

        public int ServerRoleId { get; set; }
    }
}
