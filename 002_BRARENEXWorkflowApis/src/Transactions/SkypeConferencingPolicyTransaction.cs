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
    /// The conferencing policies of a server role, kept by name on the Skype for Business server that holds the
    /// role (through SkypeServerCommunication).
    /// </summary>
    public class SkypeConferencingPolicyTransaction : TransactionBase, ISkypeConferencingPolicyTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeConferencingPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto AddConferencingPolicy(ConferencingPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddConferencingPolicy(settings, Mapper.Map<ConferencingPolicyPDto>(dto)));

        public StatusDto UpdateConferencingPolicy(ConferencingPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdateConferencingPolicy(settings, Mapper.Map<ConferencingPolicyPDto>(dto)));

        public ConferencingPolicyListDto ListConferencingPolicies(int serverRoleId)
        {
            var output = new ConferencingPolicyListDto();
            return SkypeServerCommunication.Read(output, () => output.ConferencingPolicy = Mapper.Map<List<ConferencingPolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllConferencingPolicies(settings)).Policies));
        }

        public StatusDto RemoveConferencingPolicy(int serverRoleId, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.RemoveConferencingPolicy(settings, policyName));

        public ItemListDto<SkypeServerItemDto> ListSkypeConferencingPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListConferencingPolicies(serverRoleId), list => list.ConferencingPolicy.Select(p => p.Name));

        public int IsConferencingPolicyExist(string name, int apiUserId) => 0;

        public int IsConferencingPolicyExist(int serverId, string name, int apiUserId) => 0;

        public StatusDto AddSkypeConferencingPolicy(ConferencingPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddConferencingPolicy(dto));

        public StatusDto UpdateSkypeConferencingPolicy(ConferencingPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdateConferencingPolicy(dto));

        public StatusDto DeleteSkypeConferencingPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveConferencingPolicy(serverRoleId, policyName));
    }
}
