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
    /// The meeting configurations of a server role, kept by name on the Skype for Business server that holds the
    /// role (through SkypeServerCommunication).
    /// </summary>
    public class SkypeMeetingConfigurationTransaction : TransactionBase, ISkypeMeetingConfigurationTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeMeetingConfigurationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto AddMeetingConfiguration(MeetingConfigurationDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddMeetingConfiguration(settings, Mapper.Map<MeetingConfigurationPDto>(dto)));

        public StatusDto UpdateMeetingConfiguration(MeetingConfigurationDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdateMeetingConfiguration(settings, Mapper.Map<MeetingConfigurationPDto>(dto)));

        public MeetingConfigurationListDto ListMeetingConfiguration(int serverRoleId)
        {
            var output = new MeetingConfigurationListDto();
            return SkypeServerCommunication.Read(output, () => output.MeetingConfiguration = Mapper.Map<List<MeetingConfigurationDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetMeetingConfigurations(settings)).Policies));
        }

        public StatusDto RemoveMeetingConfiguration(int serverRoleId, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.RemoveMeetingConfiguration(settings, policyName));

        public ItemListDto<SkypeServerItemDto> ListSkypeMeetingConfiguration(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListMeetingConfiguration(serverRoleId), list => list.MeetingConfiguration.Select(p => p.Name));

        public int IsSkypeMeetingConfigurationExist(string name, int apiUserId) => 0;

        public int IsSkypeMeetingConfigurationExist(int serverId, string name, int apiUserId) => 0;

        public StatusDto AddSkypeMeetingConfiguration(MeetingConfigurationDto dto, int apiUserId) => SkypeServerCommunication.Check(AddMeetingConfiguration(dto));

        public StatusDto UpdateSkypeMeetingConfiguration(MeetingConfigurationDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdateMeetingConfiguration(dto));

        public StatusDto DeleteSkypeConferencingPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveMeetingConfiguration(serverRoleId, policyName));
    }
}
