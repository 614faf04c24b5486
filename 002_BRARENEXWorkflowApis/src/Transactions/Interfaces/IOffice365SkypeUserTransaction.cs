/*
 * Declares the contract for Skype Online user settings: audio and video status reads and updates,
 * assignment of eight kinds of policy, policy listing, and user details. A second set matches the
 * names O365OrganizationsController calls.
 */
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Office365Skype;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOffice365SkypeUserTransaction
    {
        /// <summary>
        /// The audio and video status read returns a StatusDto rather than a settings DTO, and it
        /// takes the same SkypeOnlineUserAudioVideoSettingsDto as the update.
        /// </summary>
        StatusDto GetUserAudioVideoStatus(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto);
        StatusDto UpdateUserAudioVideoStatus(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto);
        
        /// <summary>
        /// Every policy assignment takes a SkypeOnlineUserPolicyDto and returns a StatusDto, so all
        /// eight kinds share one input type.
        /// </summary>
        StatusDto AssignVoicePolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto);
        StatusDto AssignDialPlanPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto);
        StatusDto AssignConferencingPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto);
        StatusDto AssignExternalAccessPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto);
        StatusDto AssignArchivingPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto);
        StatusDto AssignLocationPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto);
        StatusDto AssignClientPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto);
        StatusDto AssignMobilityPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto);

        SkypeOnlineUserPoliciesListDto GetSkypeOnlineUserPolicies(SkypeOnlineUserPolicyDto userPolicy);
        /// <summary>
        /// GetSkypeUserDetials takes an O365UserDto, while GetOffice365SkypeUserDetails takes an
        /// organization id and an Office 365 user id.
        /// </summary>
        SkypeOnlineUserDetailsDto GetSkypeUserDetials(O365UserDto user);

        // As O365OrganizationsController calls them
        SkypeOnlineUserDetailsDto GetOffice365SkypeUserDetails(int organizationId, int o365UserId);
        StatusDto GetSkypeUserAudioVideoStatus(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto);
        StatusDto UpdateSkypeUserAudioVideoSettings(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto);
    }
}
