using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// A server role's voice policies and PSTN usages, kept on the Skype for Business server that
    /// holds the role (through SkypeServerCommunication).
    /// </summary>
    public class SkypeVoicePolicyTransaction : TransactionBase, ISkypeVoicePolicyTransaction
    {
        public IEndpointsTransaction Endpoints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public SkypeVoicePolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto AddSkypeVoicePolicy(VoicePolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddVoicePolicy(settings, Mapper.Map<VoicePolicyPDto>(dto)));

        public StatusDto UpdateSkypeVoicePolicy(VoicePolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdateVoicePolicy(settings, Mapper.Map<VoicePolicyPDto>(dto)));

        public StatusDto RemoveSkypeVoicePolicy(int serverRole, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRole, (skype, settings) => skype.RemoveVoicePolicy(settings, policyName));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VoicePolicyListDto ListSkypeVoicePolicies(int serverRoleId)
        {
            var output = new VoicePolicyListDto();
            return SkypeServerCommunication.Read(output, () => output.VoicePolicy = Mapper.Map<List<VoicePolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllVoicePolicies(settings)).Policies));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PstnUsageListDto GetUsageList(int serverRoleId)
        {
            var output = new PstnUsageListDto();
            return SkypeServerCommunication.Read(output, () => output.PstnUsage = SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetPstnUsage(settings)).PstnUsages);
        }

        public ItemListDto<SkypeServerItemDto> ListSkypeVoicePolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListSkypeVoicePolicies(serverRoleId), list => list.VoicePolicy.Select(p => p.Name));

        public int IsSkypeVoicePolicyExist(string name, int apiUserId) => 0;

        public int IsSkypeVoicePolicyExist(int serverId, string name, int apiUserId) => 0;

        public StatusDto AddSkypeVoicePolicy(VoicePolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddSkypeVoicePolicy(dto));

        public StatusDto UpdateSkypeVoicePolicy(VoicePolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdateSkypeVoicePolicy(dto));

        public StatusDto DeleteSkypeVoicePolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveSkypeVoicePolicy(serverRoleId, policyName));
    }
}
