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
    }
}
