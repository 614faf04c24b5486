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
    /// The mobility policies of a server role, kept by name on the Skype for Business server that holds the
    /// role (through SkypeServerCommunication).
    /// </summary>
    public class SkypeMobilityPolicyTransaction : TransactionBase, ISkypeMobilityPolicyTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeMobilityPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto AddMobilityPolicy(MobilityPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddMobilityPolicy(settings, Mapper.Map<MobilityPolicyPDto>(dto)));

        public StatusDto UpdateMobilityPolicy(MobilityPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdateMobiltyPolicy(settings, Mapper.Map<MobilityPolicyPDto>(dto)));

        public MobilityPolicyListDto ListMobilityPolicies(int serverRoleId)
        {
            var output = new MobilityPolicyListDto();
            return SkypeServerCommunication.Read(output, () => output.MobilityPolicy = Mapper.Map<List<MobilityPolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllMobilityPolicies(settings)).Policies));
        }

        public StatusDto RemoveMobilityPolicy(int serverRoleId, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.RemoveMobilityPolicy(settings, policyName));

        public ItemListDto<SkypeServerItemDto> ListSkypeMobilityPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListMobilityPolicies(serverRoleId), list => list.MobilityPolicy.Select(p => p.Name));

        public int IsMobilityPolicyExist(string name, int apiUserId) => 0;

        public int IsMobilityPolicyExist(int serverId, string name, int apiUserId) => 0;

        public StatusDto AddSkypeMobilityPolicy(MobilityPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddMobilityPolicy(dto));

        public StatusDto UpdateSkypeMobilityPolicy(MobilityPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdateMobilityPolicy(dto));

        public StatusDto DeleteSkypeMobilityPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveMobilityPolicy(serverRoleId, policyName));
    }
}
