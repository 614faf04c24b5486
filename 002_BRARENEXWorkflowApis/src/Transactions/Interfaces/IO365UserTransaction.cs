using System.Collections.Generic;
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

        // As O365OrganizationsController calls them
        List<string> GetO365UserLicenses(int? exchangeArchiving, int? exchangeOnline, int? exchangeOnlineKiosk, int? exchangeOnlinePlan2, int? powerBi, int? powerBiPro, int? project1E, int? project3E, int? project5E, int? projectClient, int? projectOnlineWithProject, int? projectOnlineWithSharepoint, int? sharepointEnterpriseK1, int? sharepointOnlineServer, int? sharepointOnlineStandard, int? skypeOnline, int? skypeForBusinessPlan1, int? skypeForBusinessPlan2, int? skypeForBusinessPlan3, int? skypeForBusinessPlan2ZHub, int? stream, int? visioProPlanTwo, int? projectOnline);
        string GetGoogleAuthCodeForO365User(int exchangeArchiving, int exchangeOnline, int exchangeOnlineKiosk, int exchangeOnlinePlan2, int powerBi, int powerBiPro, int project1E, int project3E, int project5E, int projectClient, int projectOnlineWithProject, int projectOnlineWithSharepoint, int sharepointEnterpriseK1, int sharepointOnlineServer, int sharepointOnlineStandard, int skypeOnline, int skypeForBusinessPlan1, int skypeForBusinessPlan2, int skypeForBusinessPlan3, int skypeForBusinessPlan2ZHub, int stream, int visioProPlanTwo, int projectOnline, string ipAddress);
        StatusDto AddO365UserLicensesWithSubscriptionIdForOrganization(string firstName, string surname, string displayName, string userName, string password, List<string> licenses, int agentId, string country, string usageLocation, string state, string city, string streetAddress, string postCode, string phoneNumber, string mobilePhone, string faxNumber, int organizationId, string exchangeStorageGuidId, string userPrincipalName, string microsoftOnlineServicesId, bool enablePhoneService, string googleAuthCode, int? subscriptionId, bool replaceIfExists);
        StatusDto AddO365ExistingUserLicensesWithSubscriptionIdForOrganization(int o365UserId, string firstName, string surname, string displayName, string userName, string password, List<string> licenses, int agentId, string country, string usageLocation, string state, string city, string streetAddress, string postCode, string phoneNumber, string mobilePhone, string faxNumber, int organizationId, string exchangeStorageGuidId, string userPrincipalName, string microsoftOnlineServicesId, bool enablePhoneService, string googleAuthCode, int? subscriptionId, bool replaceIfExists);
        StatusDto RemoveO365ExistingUserLicensesWithSubscriptionIdForOrganization(int o365UserId, string firstName, string surname, string displayName, string userName, string password, List<string> licenses, int agentId, string country, string usageLocation, string state, string city, string streetAddress, string postCode, string phoneNumber, string mobilePhone, string faxNumber, int organizationId, string exchangeStorageGuidId, string userPrincipalName, string microsoftOnlineServicesId, bool enablePhoneService, string googleAuthCode, int? subscriptionId, bool replaceIfExists);
        StatusDto DeleteO365User(int o365UserId);
        O365UserListDto GetO365Users(int organizationId, string externalOrganizationId, int currentPage, int pageSize, string search, string licenceSku);
        O365UserDto O365UsersByO365UserId(int o365UserId);
        StatusDto ChangeO365UserPassword(int o365UserId, string password);
        List<O365UserDto> GetO365UsersWithRolesAndLicenses(int organizationId, int ownerId);
    }
}
