/*
 * Declares the Skype user operations: adding single or bulk users, and listing, reading and
 * deleting users. It reads or changes profile, password, advanced, status, forwarding, telephony,
 * policy and PIN settings, plus delegates and team members. The later overloads take the user id
 * apart from the settings DTO. They add a user with an explicit pool id and SIP domain, and give
 * bulk creation a second pair of members built on SkypeBulkUsersFeasibilityDto.
 */
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeUserTransaction
    {
        /// <summary>
        /// Returns the added SkypeUserDto rather than a StatusDto.
        /// </summary>
        SkypeUserDto AddSkypeUser(SkypeUserDto skypeUserDto, ServerRoleDto serverRoleDetails);

        SkypeUserListDto ListSkypeUsers(SkypeUserSearchDto searchDetails);

        SkypeUserDto GetSkypeUserDetails(int skypeUserId);

        StatusDto DeleteSkypeUser(SkypeUserDeleteDto deleteSkypeUser);

        SkypeUserGeneralProfileDto GetSkypeUserProperties(SkypeUserGeneralProfileDto userProfileDto);

        StatusDto UpdateSkypeUserProperties(SkypeUserGeneralProfileDto userProfileDto);

        StatusDto ChangeSkypeUserPassword(SkypeUserChangePasswordDto userPassDto);

        StatusDto UpdateSkypeUserAdvancedSettings(SkypeUserAdvancedPropertiesDto advPropertiesDto);

        StatusDto UpdateSkypeUserStatus(SkypeUserStatusDto userStatusDto);

        StatusDto UpdateSkypeUserForwardingSettings(SkypeUserForwardingSettingsDto userForwardingDto);

        SkypeUserForwardingSettingsDto GetSkypeUserForwardingSettings(int userId);

        SkypeUserAdvancedPropertiesDto GetSkypeUserAdvancedSettings(int userId);

        /// <summary>
        /// The feasibility result is a SkypeBulkUsersListDto, the same type that AddBulkSkypeUsers
        /// below takes as its input.
        /// </summary>
        SkypeBulkUsersListDto CheckBulkSkypeUsersFeasibility(SkypeBulkUsersFeasibilityDto input);

        SkypeBulkUsersListDto AddBulkSkypeUsers(SkypeBulkUsersListDto inputDto, ServerRoleDto serverRoleDetails);

        StatusDto UpdateSkypeUserTelephonySettings(SkypeUserTelephonySettingsDto telephonySettingsDto);

        StatusDto UpdateSkypeUserPolicySettings(SkypeUserPolicySettingsDto userPolicySettingsDto);

        SkypeUserPinPolicySettingsDto GetSkypeUserPinPolicySettings(int skypeUserId);

        StatusDto UpdateSkypeUserPin(SkypeUserPinPolicySettingsDto pinPolicySettingsDto);

        /// <summary>
        /// Delegate and team-member changes return the user's forwarding settings rather than a
        /// status.
        /// </summary>
        SkypeUserForwardingSettingsDto AddSkypeUserDelegate(SkypeUserDelegateDto dto);

        SkypeUserForwardingSettingsDto RemoveSkypeUserDelegate(SkypeUserDelegateDto dto);

        SkypeUserForwardingSettingsDto AddSkypeUserTeamMember(SkypeUserTeamDto dto);

        SkypeUserForwardingSettingsDto RemoveSkypeUserTeamMember(SkypeUserTeamDto dto);

        /// <summary>The forms SkypeUserController calls: the user by its id, and the AD user, pool and SIP domain it is enabled with.</summary>
        ReferencePointDto GetAdUserDetails(int adUserId);
        /// <summary>
        /// Besides the user DTO, the pool is given by id and the SIP domain as a whole DTO.
        /// </summary>
        SkypeUserDto AddSkypeUser(SkypeUserDto skypeUserDto, int poolId, SkypeSipDomainDto sip);
        /// <summary>
        /// state is a plain int; this signature does not fix its allowed values.
        /// </summary>
        StatusDto UpdateSkypeUserState(int skypeUserId, int state);
        StatusDto ChangeSkypeUserPassword(int userId, SkypeUserChangePasswordDto passwordDto);
        StatusDto UpdateSkypeUserProperties(int userId, SkypeUserGeneralProfileDto profile);
        StatusDto UpdateSkypeUserTelephonySettings(int userId, SkypeUserTelephonySettingsDto settings);
        StatusDto UpdateSkypeUserAdvancedSettings(int userId, SkypeUserAdvancedPropertiesDto properties);
        /// <summary>
        /// Unlike the DTO-only UpdateSkypeUserStatus, which returns a StatusDto, this form returns
        /// a SkypeUserStatusDto.
        /// </summary>
        SkypeUserStatusDto UpdateSkypeUserStatus(int userId, SkypeUserStatusDto userStatusDto);
        StatusDto UpdateSkypeUserForwardingSettings(int userId, SkypeUserForwardingSettingsDto forwarding);
        /// <summary>
        /// Both bulk members of this pair take SkypeBulkUsersFeasibilityDto and return
        /// SkypeBulkUsersFeasibilityListDto, unlike the earlier pair built on
        /// SkypeBulkUsersListDto.
        /// </summary>
        SkypeBulkUsersFeasibilityListDto BulkUsersFeasibility(SkypeBulkUsersFeasibilityDto input);
        SkypeBulkUsersFeasibilityListDto AddBulkSkypeUsers(SkypeBulkUsersFeasibilityDto input);
        /// <summary>
        /// Returns the PIN settings DTO rather than a status.
        /// </summary>
        SkypeUserPinPolicySettingsDto UpdateSkypeUserPinPolicySettings(SkypeUserPinPolicySettingsDto dto);
        /// <summary>
        /// Both lookups take the Skype user id and an assigned id, and both return
        /// SkypeUserDelegateDto, the team lookup too.
        /// </summary>
        SkypeUserDelegateDto GetUserDelegate(int skypeUserId, int assignedId);
        SkypeUserDelegateDto GetSkypeUsersTeam(int skypeUserId, int assignedId);
        /// <summary>
        /// Like AddSkypeUserTeamMember, these return the forwarding settings DTO.
        /// </summary>
        SkypeUserForwardingSettingsDto AddSkypeUserTeam(SkypeUserTeamDto dto);
        SkypeUserForwardingSettingsDto RemoveSkypeUserTeam(SkypeUserTeamDto dto);
    }
}
