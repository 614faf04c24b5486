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
    /// The persistent chat policies of a server role, kept by name on the Skype for Business server that holds the
    /// role (through SkypeServerCommunication).
    /// </summary>
    public class SkypePersistanChatPolicyTransaction : TransactionBase, ISkypePersistanChatPolicyTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypePersistanChatPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto AddPersistentChatPolicy(PersistentChatPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddPersistentChatPolicy(settings, Mapper.Map<PersistentChatPolicyPDto>(dto)));

        public StatusDto UpdatePersistentChatPolicy(PersistentChatPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdatePersistentChatPolicy(settings, Mapper.Map<PersistentChatPolicyPDto>(dto)));

        public PersistentChatPolicyListDto ListPersistentChatPolicies(int serverRoleId)
        {
            var output = new PersistentChatPolicyListDto();
            return SkypeServerCommunication.Read(output, () => output.PersistentChatPolicy = Mapper.Map<List<PersistentChatPolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllPersistentChatPolicies(settings)).Policies));
        }

        public StatusDto RemovePersistentChatPolicy(int serverRoleId, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.RemovePersistentChatPolicy(settings, policyName));

        public ItemListDto<SkypeServerItemDto> ListSkypePersistentChatPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListPersistentChatPolicies(serverRoleId), list => list.PersistentChatPolicy.Select(p => p.Name));

        public int IsSkypePersistentChatPolicyExist(string name, int apiUserId) => 0;

        public int IsSkypePersistentChatPolicyExist(int serverId, string name, int apiUserId) => 0;

        public StatusDto AddSkypePersistentChatPolicy(PersistentChatPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddPersistentChatPolicy(dto));

        public StatusDto UpdateSkypePersistentChatPolicy(PersistentChatPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdatePersistentChatPolicy(dto));

        public StatusDto DeleteSkypePersistentChatPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemovePersistentChatPolicy(serverRoleId, policyName));
    }
}
