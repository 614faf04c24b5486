using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeMeetingConfigurationTransaction
    {
        /// <summary>
        /// Lists the meeting configurations held on one server role.
        /// </summary>
        MeetingConfigurationListDto ListMeetingConfiguration(int serverRoleId);

        StatusDto AddMeetingConfiguration(MeetingConfigurationDto dto);

        StatusDto UpdateMeetingConfiguration(MeetingConfigurationDto dto);

        /// <summary>
        /// Meeting configurations are removed by name within one server role, as the policies are.
        /// </summary>
        StatusDto RemoveMeetingConfiguration(int serverRoleId, string name);

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypeMeetingConfiguration(int serverRoleId, int apiUserId);

        int IsSkypeMeetingConfigurationExist(string name, int apiUserId);

        int IsSkypeMeetingConfigurationExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypeMeetingConfiguration(MeetingConfigurationDto dto, int apiUserId);

        StatusDto UpdateSkypeMeetingConfiguration(MeetingConfigurationDto dto, int apiUserId);

        StatusDto DeleteSkypeConferencingPolicy(int serverRoleId, string policyName, int apiUserId);
    }
}
