/*
 * Forwards external access policy requests for a server role to its Skype server through
 * SkypeServerCommunication, converting between API and provisioning DTOs with Mapper. The
 * single-argument methods make the server calls. The apiUserId overloads pass their status through
 * SkypeServerCommunication.Check, and the item list is built from the names of the policies that
 * the listing returns.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The external access policies of a server role, kept by name on the Skype for Business server that holds the
    /// role (through SkypeServerCommunication).
    /// </summary>
    public class SkypeExternalAccessPolicyTransaction : TransactionBase, ISkypeExternalAccessPolicyTransaction
    {
        /// <summary>
        /// Must be assigned before any server call; every Run and Call receives it along with the
        /// server role.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeExternalAccessPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The role is read from SkypeServerRoleId on the DTO, and the whole DTO is mapped to the
        /// provisioning form.
        /// </summary>
        public StatusDto AddExternalAccessPolicy(ExternalAccessPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddExternalAccessPolicy(settings, Mapper.Map<ExternalAccessPolicyPDto>(dto)));

        public StatusDto UpdateExternalAccessPolicy(ExternalAccessPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdateExternalAccessPolicy(settings, Mapper.Map<ExternalAccessPolicyPDto>(dto)));

        public ExternalAccessPolicyListDto ListExternalAccessPolicies(int serverRoleId)
        {
            var output = new ExternalAccessPolicyListDto();
            // output is created outside the delegate, so the object given to Read is the same one
            // the delegate fills with the mapped policies.
            return SkypeServerCommunication.Read(output, () => output.ExternalAccessPolicy = Mapper.Map<List<ExternalAccessPolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllExternalAccessPolicies(settings)).Policies));
        }

        /// <summary>
        /// The policy is removed by name alone within the given role.
        /// </summary>
        public StatusDto RemoveExternalAccessPolicy(int serverRoleId, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.RemoveExternalAccessPolicy(settings, policyName));

        /// <summary>
        /// The items are the names of the policies returned by ListExternalAccessPolicies.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypeExternalAccessPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListExternalAccessPolicies(serverRoleId), list => list.ExternalAccessPolicy.Select(p => p.Name));

        public int IsExternalAccessPolicyExist(string name, int apiUserId) => 0;

        public int IsExternalAccessPolicyExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// Wraps the single-argument add in Check.
        /// </summary>
        public StatusDto AddSkypeExternalAccessPolicy(ExternalAccessPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddExternalAccessPolicy(dto));

        public StatusDto UpdateSkypeExternalAccessPolicy(ExternalAccessPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdateExternalAccessPolicy(dto));

        /// <summary>
        /// Routes to RemoveExternalAccessPolicy, passing the role and name unchanged.
        /// </summary>
        public StatusDto DeleteSkypeExternalAccessPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveExternalAccessPolicy(serverRoleId, policyName));
    }
}
