/*
 * Forwards dial plan policy requests for a server role to its Skype server through
 * SkypeServerCommunication, converting between API and provisioning DTOs with Mapper. The
 * single-argument methods make the server calls. The apiUserId overloads pass their results
 * through SkypeServerCommunication.Check. The PSTN usage list is read from the voice policy
 * transaction instead of this server.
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
    /// The dial plans of a server role, kept by name on the Skype for Business server that holds the
    /// role (through SkypeServerCommunication).
    /// </summary>
    public class SkypeDialPlanPolicyTransaction : TransactionBase, ISkypeDialPlanPolicyTransaction
    {
        /// <summary>
        /// Must be assigned before any server call; every Run and Call receives it along with the
        /// server role.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>
        /// Only ListPstnUsage uses it, so it must be assigned before that call.
        /// </summary>
        public ISkypeVoicePolicyTransaction VoicePolicies { get; set; }

        public SkypeDialPlanPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The server role comes from the DTO itself, and the whole DTO is mapped to the
        /// provisioning form.
        /// </summary>
        public StatusDto AddSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.ServerRoleId, (skype, settings) => skype.AddDialPlanPolicy(settings, Mapper.Map<DialPlanPolicyPDto>(dto)));

        public StatusDto UpdateSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.ServerRoleId, (skype, settings) => skype.UpdateDialPlanPolicy(settings, Mapper.Map<DialPlanPolicyPDto>(dto)));

        public SkypeDialPlanPolicyListDto ListSkypeDialPlanPolicies(int serverRoleId)
        {
            var output = new SkypeDialPlanPolicyListDto();
            // output is created outside the delegate, so the object given to Read is the same one
            // the delegate fills with the mapped policies.
            return SkypeServerCommunication.Read(output, () => output.DialPlanPolicy = Mapper.Map<List<SkypeDialPlanPolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllDialPlanPolicies(settings)).Policies));
        }

        /// <summary>
        /// The policy is removed by name alone within the given role.
        /// </summary>
        public StatusDto RemoveSkypeDialPlanPolicy(int serverRole, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRole, (skype, settings) => skype.RemoveDialPlanPolicy(settings, policyName));

        /// <summary>
        /// The items are the names of the policies returned by the listing above.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypeDialPlanPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListSkypeDialPlanPolicies(serverRoleId), list => list.DialPlanPolicy.Select(p => p.Name));

        public int IsSkypeDialPlanPolicyExist(string name, int apiUserId) => 0;

        public int IsSkypeDialPlanPolicyExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// Wraps the single-argument add in Check.
        /// </summary>
        public StatusDto AddSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddSkypeDialPlanPolicy(dto));

        public StatusDto UpdateSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdateSkypeDialPlanPolicy(dto));

        /// <summary>
        /// Routes to RemoveSkypeDialPlanPolicy, passing the role and name unchanged.
        /// </summary>
        public StatusDto DeleteSkypeDialPlanPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveSkypeDialPlanPolicy(serverRoleId, policyName));

        /// <summary>The PSTN usages of the server, read where the voice policies keep them.</summary>
        public ItemListDto<SkypeServerItemDto> ListPstnUsage(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(VoicePolicies.GetUsageList(serverRoleId), list => list.PstnUsage);
    }
}
