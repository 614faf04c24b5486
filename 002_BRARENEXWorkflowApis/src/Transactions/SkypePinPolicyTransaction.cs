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
    /// The PIN policies of a server role, kept by name on the Skype for Business server that holds the
    /// role (through SkypeServerCommunication).
    /// </summary>
    public class SkypePinPolicyTransaction : TransactionBase, ISkypePinPolicyTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypePinPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto AddPinPolicy(PinPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddPinPolicy(settings, Mapper.Map<PinPolicyPDto>(dto)));

        public StatusDto UpdatePinPolicy(PinPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdatePinPolicy(settings, Mapper.Map<PinPolicyPDto>(dto)));

        public PinPolicyListDto ListPinPolicies(int serverRoleId)
        {
            var output = new PinPolicyListDto();
            return SkypeServerCommunication.Read(output, () => output.PinPolicy = Mapper.Map<List<PinPolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllPinPolicies(settings)).Policies));
        }

        public StatusDto RemovePinPolicy(int serverRoleId, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.RemovePinPolicy(settings, policyName));

        public ItemListDto<SkypeServerItemDto> ListSkypePinPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListPinPolicies(serverRoleId), list => list.PinPolicy.Select(p => p.Name));

        public int IsPinPolicyExist(string name, int apiUserId) => 0;

        public int IsPinPolicyExist(int serverId, string name, int apiUserId) => 0;

        public StatusDto AddSkypePinPolicy(PinPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddPinPolicy(dto));

        public StatusDto UpdateSkypePinPolicy(PinPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdatePinPolicy(dto));

        public StatusDto DeleteSkypePinPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemovePinPolicy(serverRoleId, policyName));
    }
}
