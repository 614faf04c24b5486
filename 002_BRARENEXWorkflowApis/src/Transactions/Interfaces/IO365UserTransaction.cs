using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

using BRARENEX.Workflow.Apis.Models.ServerRoles;
namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Office 365 user contract. Detail lookup takes an int flag that defaults to 0 and controls
    /// whether subscriptions are fetched.
    /// </summary>
    public interface IO365UserTransaction
    {
        /// <summary>
        /// This method is used to create o365 user
        /// </summary>
        /// <param name="o365User"></param>
        /// <param name="serverRoleDetails"></param>
        /// <returns></returns>
        O365UserDto AddO365User(O365UserDto o365User, ServerRoleDto serverRoleDetails);

        /// <summary>
        /// This method is used to add o365 user licenses
        /// </summary>
        /// <param name="o365User"></param>
        /// <returns></returns>
        StatusDto AddO365UserLicenses(O365UpdateLicenseDto o365User);

        /// <summary>
        /// This method is used to remove o365 user licenses
        /// </summary>
        /// <param name="o365User"></param>
        /// <returns></returns>
        StatusDto RemoveO365UserLicenses(O365UpdateLicenseDto o365User);

        /// <summary>
        /// This method is used to list o365 user
        /// </summary>
        /// <param name="userSearch"></param>
        /// <returns></returns>
        O365UserListDto GetAllO365Users(O365UserSearchDto userSearch);

        /// <summary>
        /// This method is used to list o365 user details
        /// </summary>
        /// <param name="o365UserId"></param>
        /// <param name="getSubscriptions"></param>
        /// <returns></returns>
        O365UserDto GetO365UserDetails(int o365UserId, int getSubscriptions = 0);

        /// <summary>
        /// This method is used to delete an o365 user
        /// </summary>
        /// <param name="o365User"></param>
        /// <returns></returns>
        StatusDto DeleteO365User(O365UserDto o365User);

        /// <summary>
        /// This method is used to change user password in o365
        /// </summary>
        /// <param name="office365UserPasswordDto"></param>
        /// <returns></returns>
        StatusDto ChangeO365UserPassword(Office365UserPasswordDto office365UserPasswordDto);
    }
}
