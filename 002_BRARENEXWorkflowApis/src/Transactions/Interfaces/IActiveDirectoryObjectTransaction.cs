/*
 * Declares the transaction contract for directory objects: creating, reading, listing, deleting
 * and editing users and groups with their memberships, admins, passwords, state, profiles and
 * account settings. Creates return the object DTO, and every update, delete and move returns a
 * StatusDto. Many operations appear twice: once keyed by a DN, a UPN or a bare DTO, and once in a
 * controller form that adds an organization id or takes an ActiveDirectoryObjectDto.
 */
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IActiveDirectoryObjectTransaction
    {
        /// <summary>
        /// Has the same parameter list as CreateActiveDirectoryObject below: the object, a guid
        /// string and an integer capacity.
        /// </summary>
        ActiveDirectoryObjectDto AddActiveDirectoryObject(ActiveDirectoryObjectDto activeDirectoryObjectDto, string guid, int capacity);

        /// <summary>
        /// A call with only the id passes 0 as objectType, while GetActiveDirectoryObject takes the
        /// id alone.
        /// </summary>
        ActiveDirectoryObjectDto GetActiveDirectoryObjectDetails(int adObjectId, int objectType = 0);

        StatusDto DeleteActiveDirectoryObject(int adObjectId);

        ActiveDirectoryObjectListDto GetAllActiveDirectoryObjects(ActiveDirectoryObjectSearchDto searchDetails);

        /// <summary>
        /// Names the user by a DN string, whereas ChangeActiveDirectoryPassword takes the whole
        /// ActiveDirectoryObjectDto with the same password DTO.
        /// </summary>
        StatusDto ChangeUserPassword(string userDn, ActiveDirectoryChangePasswordDto userPassDto);

        /// <summary>
        /// The server role id, the UPN and the DN are all required, so the caller supplies all
        /// three for one object.
        /// </summary>
        StatusDto EnableDisableActiveDirectoryObject(int serverRoleId, string userUPN, string userDN, ActiveDirectoryObjectStatusDto statusDto);

        ActiveDirectoryGeneralProfileDto GetSharePointUserGeneralProfile(EnterpriseUserDto dto);

        /// <summary>
        /// Like GetUserMailboxGeneralProfile, this takes a checkExistence flag that
        /// GetSharePointUserGeneralProfile lacks.
        /// </summary>
        ActiveDirectoryGeneralProfileDto GetSkypeUserGeneralProfile(EnterpriseUserDto dto, bool checkExistence);

        ActiveDirectoryGeneralProfileDto GetUserMailboxGeneralProfile(EnterpriseUserDto dto, bool checkExistence);

        UserGeneralProfileDto GetAdObjectGeneralProfile(AdObjectDto input);

        StatusDto UpdateGeneralProperties(UserGeneralProfileDto userProfileDto);

        StatusDto ToggleAdUserState(AdUsersDto input);

        StatusDto ChangeAdUserPassword(AdUserPasswordDto input);

        StatusDto UpdateAccountSettings(ADUserAccountSettingDto accountExpiryDateDto);

        ADUserAccountSettingDto GetAccountSettings(ADUserAccountSettingDto input);

        AdObjectDetailsDto GetObjectDetails(AdObjectDto input);

        StatusDto SetObjectDetails(AdObjectDto input);

        AdObjectsListDto GetGroupMembers(AdObjectDto input);

        GroupMangaedByDto GetGroupAdmin(AdObjectDto input);

        StatusDto UpdateGroupAdmin(GroupMangaedByDto input);

        StatusDto UpdateGroupMembers(AdObjectsListDto input);

        AdObjectsListDto GetObjectMemberOf(AdObjectDto input);

        StatusDto UpdateObjectMemberOf(AdObjectsListDto input);

        StatusDto MoveObjectToOu(ADMoveObjectListDto input);

        // The forms in which ActiveDirectoryObjectController calls the transaction.
        /// <summary>Makes the object on the organization's directory and records it (AddActiveDirectoryObject).</summary>
        ActiveDirectoryObjectDto CreateActiveDirectoryObject(ActiveDirectoryObjectDto input, string guid, int capacity);

        ActiveDirectoryObjectDto GetActiveDirectoryObject(int adObjectId);

        StatusDto ChangeActiveDirectoryPassword(ActiveDirectoryObjectDto adObject, ActiveDirectoryChangePasswordDto userPassDto);

        StatusDto UpdateActiveDirectoryUserStatus(ActiveDirectoryObjectDto adObject, ActiveDirectoryObjectStatusDto statusDto);

        UserGeneralProfileDto GetActiveDirectoryGeneralProperties(string subOu, string userName, bool checkExistence);

        UserGeneralProfileDto GetADObjectGeneralProperties(int organizationId, string adObjectId);

        StatusDto UpdateADObjectGeneralProperties(int organizationId, UserGeneralProfileDto userProfileDto);

        AdObjectsListDto GetObjectMemberDetails(AdObjectDto input);

        GroupMangaedByDto GetObjectAdmin(AdObjectDto input);

        StatusDto UpdateObjectAdmin(GroupMangaedByDto input);

        /// <summary>
        /// This overload names the group by a DN string, while the one-argument form takes only the
        /// GroupMangaedByDto.
        /// </summary>
        StatusDto UpdateObjectAdmin(string groupDn, GroupMangaedByDto input);

        AdObjectsListDto GetObjectMemberOfDetails(AdObjectDto input);

        StatusDto UpdateObjectMemberOfDetails(AdObjectsListDto input);

        /// <summary>
        /// The argument count picks between the GetObjectDetails and SetObjectDetails overloads:
        /// these forms put organizationId before the AdObjectDto.
        /// </summary>
        AdObjectDetailsDto GetObjectDetails(int organizationId, AdObjectDto input);

        StatusDto SetObjectDetails(int organizationId, AdObjectDto input);

        ADUserAccountSettingDto GetObjectAccountSettings(int organizationId, ADUserAccountSettingDto input);

        StatusDto SetObjectAccountSettings(int organizationId, ADUserAccountSettingDto input);
    }
}
