/*
 * Declares the user contract: accounts, login names, passwords, profiles, billing profiles,
 * devices and statistics are added, read and changed through DTOs. Because the interface is
 * partial, other partial declarations of IUserTransaction may add members. Later groups, marked by
 * the in-file comments, serve the forms controller and the scheduled services. Several of them
 * repeat an earlier action under another name or with an acting-user id added, so an
 * implementation must provide both forms.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public partial interface IUserTransaction
    {
        AddUserDto AddUser(AddUserDto user);
        AddUserDto UpdateUser(AddUserDto user);
        StatusDto DeleteUser(int apiUserId, int userId);
        StatusDto ChangePassword(int userId, string password);
        /// <summary>
        /// addRole is optional and false when left out. GetUserById below has the same flag but
        /// makes callers pass it.
        /// </summary>
        UserDto GetUserDetails(int userId, bool addRole = false);

        /// <summary>The user's details (GetUserDetails), as the queued operations read them.</summary>
        UserDto LoadModelById(int userId);
        UserDto GetUserByPanelUserId(int panelUserId);
        UserBillingDetailDto GetUserBillingDetails(int userId);
        UsersDto GetAllUsers(UsersSearchDto user);
        StatusDto IsLoginNameAvailable(string userName);
        UserDto AuthenticateUser(string userName, string password);
        StatusDto ChangeOwnership(int userId);
        StatusDto UpdateUserProfile(UserProfileDto userProfile);
        StatusDto UpdateUserMicrosoftProfile(UserMicrosoftProfileDto userProfile);
        UserProfileDto GetUserProfileDetails(int userId);
        BillingProfileDto AddBillingProfile(BillingProfileDto profile);
        StatusDto UpdateBillingProfile(BillingProfileDto profile);
        StatusDto ActivateDeactivateBillingProfile(int billingProfileId, bool isActivate, int modifiedBy);
        /// <summary>
        /// The first parameter is spelled UserId, unlike userId elsewhere. Callers that use named
        /// arguments must match that exact spelling.
        /// </summary>
        StatusDto SetDefaultBillingProfile(int UserId, int billingProfileId, int modifiedBy);
        StatusDto DeleteBillingProfile(int apiUserId, int billingProfileId);
        BillingProfileDto GetBillingProfileDetails(int billingProfileId);
        BillingProfilesDto GetAllBillingProfiles(BillingProfileSearchDto profile);
        /// <summary>
        /// Returns a nullable DateTime, so callers must handle a null result before using the date.
        /// </summary>
        System.DateTime? UpdateBilligStatusStartDate(UserBillingDetailDto userDto);
        string UpdateBilligStatus(UserBillingDetailDto userDto);
        StatsListDto ListStats(StatsSearchDto statsSearchDto);
        UserDto ReterievePassword(string userName, bool flag = true);
        int GetHostId();
        StatusDto VerifyAuthSettings(VerifyAuthSettingsDto settings);
        UserDevicesDto GetUserDevices(int userId);
        StatusDto UpdateUserDevice(UserDeviceDto userDevice);
        StatusDto DeleteUserDevice(string deviceId, int userId);
        UserProfilesDto GetAllUserGeneralProfiles(UserProfileDto userProfileDto);

        // The forms UsersController calls
        User AddUser(User user);
        /// <summary>Null when the update is done; the user holding the e-mail address when it is taken.</summary>
        User UpdateUser(User user);
        /// <summary>Null when there is no such user.</summary>
        User GetUserById(int userId, bool addRole);
        /// <summary>
        /// Returns a bool, while IsLoginNameAvailable above returns a StatusDto. The two are
        /// separate members that both need an implementation.
        /// </summary>
        bool IsLoginNameExists(string userName);
        UsersDto GetAllUsers(int apiUserId, int? conditionalApiUserId, UsersSearchDto searchDto);
        StatusDto ChangePrimaryOwnership(int newOwnerId, int userId);
        /// <summary>
        /// The id list is the return value, and hasRegisteredServers comes back through out. C#
        /// requires every implementation to assign it before returning normally.
        /// </summary>
        System.Collections.Generic.List<int> GetRegisteredServers(int userId, out bool hasRegisteredServers);
        StatusDto UpdateUserDetails(int userId, int apiUserId, UserChangeDescriptionDto userDetail);
        StatusDto ActivateBillingProfile(int billingProfileId, bool isActivate, int modifiedBy);
        StatusDto ChangeDefaultProfileState(int userId, int billingProfileId, int modifiedBy);
        /// <summary>
        /// This overload of GetBillingProfileDetails also takes a user id. Callers select it by
        /// passing two ints.
        /// </summary>
        BillingProfileDto GetBillingProfileDetails(int billingProfileId, int userId);
        BillingProfilesDto GetAllBillingProfiles(int userId, BillingProfileSearchDto searchDto);
        StatusDto DeleteProfile(int userId, int billingProfileId, int modifiedBy);
        StatsListDto GetAllStats(string statsType, int ownerId, string accessToken);
        /// <summary>
        /// Returns PasswordResultDto and is a separate member from ReterievePassword, which returns
        /// UserDto.
        /// </summary>
        PasswordResultDto RetrievePassword(string userName);
        /// <summary>
        /// Takes a confirmation hash string rather than a user name or id.
        /// </summary>
        PasswordResultDto SendPasswordToUser(string confirmationHash);
        PasswordResultDto SendPasswordChangeRequest(int apiUserId, string userName);
        StatusDto UpdateUserDeviceId(int userId, string deviceId, string deviceTypeCode, string subscriptionId);
        StatusDto DeleteUserDeviceId(int userId, string deviceId);
        UserDevicesDto GetAllUserDevices(int userId);
        // As ServicesController (the scheduled services) calls them
        System.Collections.Generic.List<ArchiveUserDto> GetSuspendedArchiveUsers();
        bool DisableUser(int userId);
        System.Collections.Generic.List<ArchiveUserDto> GetAdvancedDeletedArchiveUsers();
        /// <summary>
        /// Has no return value, so it gives callers no result to check.
        /// </summary>
        void ArchiveUserCleanUp(int userId);
    }
}
