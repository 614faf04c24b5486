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
    /// The archiving policies of a server role, kept by name on the Skype for Business server that holds the
    /// role (through SkypeServerCommunication).
    /// </summary>
    public class SkypeArchivingPolicyTransaction : TransactionBase, ISkypeArchivingPolicyTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeArchivingPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto AddArchivingPolicy(ArchivingPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddArchivingPolicy(settings, Mapper.Map<ArchivingPolicyPDto>(dto)));

        public StatusDto UpdateArchivingPolicy(ArchivingPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdateArchivingPolicy(settings, Mapper.Map<ArchivingPolicyPDto>(dto)));

        public ArchivingPolicyListDto ListArchivingPolicies(int serverRoleId)
        {
            var output = new ArchivingPolicyListDto();
            return SkypeServerCommunication.Read(output, () => output.ArchivingPolicy = Mapper.Map<List<ArchivingPolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllArchivingPolicies(settings)).Policies));
        }

        public StatusDto RemoveArchivingPolicy(int serverRoleId, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.RemoveArchivingPolicy(settings, policyName));

        public ItemListDto<SkypeServerItemDto> ListSkypeArchivingPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListArchivingPolicies(serverRoleId), list => list.ArchivingPolicy.Select(p => p.Name));

        public int IsArchivingPolicyExist(string name, int apiUserId) => 0;

        public int IsArchivingPolicyExist(int serverId, string name, int apiUserId) => 0;

        public StatusDto AddSkypeArchivingPolicy(ArchivingPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddArchivingPolicy(dto));

        public StatusDto UpdateSkypeArchivingPolicy(ArchivingPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdateArchivingPolicy(dto));

        public StatusDto DeleteSkypeArchivingPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveArchivingPolicy(serverRoleId, policyName));
    }
}
