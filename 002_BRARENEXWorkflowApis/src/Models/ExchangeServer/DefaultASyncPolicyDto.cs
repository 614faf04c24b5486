/*
 * Carries a policy name tied to a server role, with Name required by validation and the role id
 * left out of data-contract serialization.
 */
namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    public class DefaultASyncPolicyDto
    {
        private int serverRoleId;

        private string name;

        /// <summary>
        /// IgnoreDataMember keeps this id out of data-contract payloads in both directions.
        /// </summary>
        [IgnoreDataMember]
        public int ServerRoleId
        {
            get { return serverRoleId; }
            set { serverRoleId = value; }
        }

        /// <summary>
        /// Validation rejects a null, empty or whitespace-only Name.
        /// </summary>
        [Required]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
