using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Provisioning.Endpoints.InfraApi.Request.ExgMailBoxesDB;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// This interface groups mailbox databases, delegate mailboxes, database pools, ActiveSync and
    /// Outlook Anywhere policies, organization sync and user policies.
    /// </summary>
    public interface IExgConfTransaction
    {
        #region Exchange DataBase

        /// <summary>
        ///  List all exchange main databases
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        ExgMailboxDatabasesDto GetAllExchangeMailboxDatabases(ExgMailboxDatabaseSearchDto exchange);

        /// <summary>
        /// Add a mailbox database for a user. Saves in ExgOrgMailboxDatabase
        /// </summary>
        /// <param name="exchangePfMailboxDto"></param>
        /// <returns></returns>
        StatusDto AddMailboxDatabase(ExgAddMailboxDatabaseDto exchangePfMailboxDto);

        /// <summary>
        /// Update and delete both take ExgUpdateMailboxDatabaseDto, so deletion needs the same
        /// identifying fields as an update.
        /// </summary>
        StatusDto UpdateMailboxDatabase(ExgUpdateMailboxDatabaseDto exchangePfMailboxDto);

        StatusDto DeleteMailboxDatabase(ExgUpdateMailboxDatabaseDto exchangePfMailboxDto);

        /// <summary>
        ///  Assigns a mailbox database with multiple users. It updates the user in ExgOrgMailboxDatabase table.
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        StatusDto AssignMailboxDatabase2User(AssignExgMailboxDatabasesDto exchange);
        #endregion

        #region Exchange Mailbox Database

        /// <summary>
        /// Adds a delegate mailbox for a user. First it validates the mailbox database 
        /// for a user from main database. Then it calls EWS service api 
        /// to get the mailbox database details from exchange server.
        /// </summary>
        /// <param name="exchangePfMailboxDto"></param>
        /// <returns></returns>
        StatusDto AddExchangePfMailbox(ExchangePfMailboxDto exchangePfMailboxDto);

        /// <summary>
        /// Updates a user base delegate mailbox.
        /// First it validates the mailbox with the main database for the user if exists.
        /// Then it calls EWS service api to Updates the mailbox database to exchange server.
        /// then it Updates the mailbox database with main database.
        /// </summary>
        /// <param name="exchangePfMailboxDto"></param>
        /// <returns></returns>
        StatusDto UpdateExchangePfMailbox(UpdateExchangePfMailboxDto exchangePfMailboxDto);

        /// <summary>
        /// Deletes a user based delegate mailbox.
        /// First it validates the mailbox with the main database for the user if exists.
        /// Then it calls the EWS service api to Delete the mailbox database from exchange server. then it will
        /// delete the delegate mailbox database from main databsee.
        /// </summary>
        /// <param name="exchangePfMailboxDto"></param>
        /// <returns></returns>
        StatusDto DeleteExchangePfMailbox(ExchangePfMailboxDto exchangePfMailboxDto);

        /// <summary>
        /// Lists all delegate mailboxes from main database for a user.
        /// </summary>
        /// <param name="exchangePfMailboxSearchDto"></param>
        /// <returns></returns>
        ExchangePfMailboxesDto GetAllExchangePfMailboxes(ExchangePfMailboxSearchDto exchangePfMailboxSearchDto);

        /// <summary>
        /// Assgins a delegate mailbox from main database with multiple user.
        /// </summary>
        /// <param name="exchangePfMailboxDto"></param>
        /// <returns></returns>
        StatusDto AssignExchangePfMailbox2User(AssignExchangePfMailboxDto exchangePfMailboxDto);

        #endregion

        #region Server Policies

        /// <summary>
        ///  DLP List CAS
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        ActiveSyncPoliciesDto GetAllActiveSyncPolicies(PolicySearchDto searchDto);

        /// <summary>
        /// Gets a Active Sync Policy.
        /// </summary>
        /// <param name="exchangeDto"></param>
        /// <returns></returns>
        ActiveSyncPolicyDto GetActiveSyncPolicy(DefaultExchangePolicyDto exchangeDto);

        /// <summary>
        /// Adds a new Active Sync Policy to exchange server.
        /// </summary>
        /// <param name="exchangeDto"></param>
        /// <returns></returns>
        StatusDto AddActiveSyncPolicy(ActiveSyncPolicyDto exchangeDto);

        /// <summary>
        /// Updates the Active Sync Policy to exchange server.
        /// </summary>
        /// <param name="exchangeDto"></param>
        /// <returns></returns>
        StatusDto UpdateActiveSyncPolicy(ActiveSyncPolicyDto exchangeDto);

        /// <summary>
        /// Sets the default Active sync policy.
        /// </summary>
        /// <param name="exchangeDto"></param>
        /// <returns></returns>
        StatusDto SetActiveSyncPolicyAsDefault(DefaultExchangePolicyDto exchangeDto);

        /// <summary>
        ///  Deletes the Active sync policy from Exchange server.
        /// </summary>
        /// <param name="exchangeDto"></param>
        /// <returns></returns>
        StatusDto DeleteActiveSyncPolicy(DefaultExchangePolicyDto exchangeDto);

        /// <summary>
        /// Updates the Outook anywhere policy.
        /// </summary>
        /// <param name="outlookAnywhrDto"></param>
        /// <returns></returns>
        StatusDto UpdateOutlookAnywhere(OutlookAnywhrDto outlookAnywhrDto);

        /// <summary>
        /// Gets the Outlook anywhere settings configured in Exchange server
        /// </summary>
        /// <param name="outlookAnywhrDto"></param>
        /// <returns></returns>
        OutlookAnywhrListDto GetOutlookAnywhereServers(OutlookAnywhrDto outlookAnywhrDto);


        #endregion

        #region Exchange Organizations

        /// <summary>
        /// List all organizations
        /// </summary>
        /// <param name="orgSearch"></param>
        /// <returns></returns>
        OrganizationsSyncDto GetAllExchangeOrganizations(OrganizationSyncSearchDto orgSearch);

        /// <summary>
        /// Get organization settings
        /// </summary>
        /// <param name="organizationId"></param>
        /// <returns></returns>
        OrganizationSyncDto GetOrganizationDetails(int organizationId);

        /// <summary>
        /// Enable/Disable Organization AD Sync Status
        /// </summary>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        StatusDto UpdateOrganizationSyncStatus(ExgUpdateOrganizationADSyncDto inputDto);

        /// <summary>
        ///  Update Exchange On Premsise mailbox database name if it doesnt exist
        /// </summary>
        /// <param name="dto"></param>
        OrganizationSyncDto UpdateOrgMailboxDatabaseName(OrganizationSearchDto dto);

        #endregion

        /// <summary>
        /// User policies depend on the user and the server role, so the same user can hold
        /// different policies per role.
        /// </summary>
        UserPolicyListDto GetUserPolicies(int userId, int serverRoleId);

        /// <summary>
        /// Assignment returns the resulting policy list rather than a status.
        /// </summary>
        UserPolicyListDto AssignUserPolicies(UserPoliciesDto policiesList);

        /// <summary>
        /// OWA mailbox policies are listed per server role only.
        /// </summary>
        OWAMailboxPolicyListDto GetOWAMailboxPolicies(int serverRoleId);

        #region Exchange Mailbox Database

        /// <summary>
        ///  List all exchange main databases excluding the asssoiated mailboxes
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        ExgMailboxDatabasePoolsDto GetAllExchangeMailboxDatabasePools(ExgMailboxDatabasePoolSearchDto exchange);

        /// <summary>
        /// details of a user mailbox database pool.
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        ExgMailboxDatabasePoolDto GetExchangeMailboxDatabasePool(ExgMailboxDatabasePoolSearchDto exchange);

        /// <summary>
        /// Assigns a user base delegate mailbox from multiple users.
        /// </summary>
        /// <param name="exchangePfMailboxDto"></param>
        /// <returns></returns>
        StatusDto AddMailboxDatabasePool(ExgAssignMailboxDatabaseToPoolDto exchangePfMailboxDto);

        /// <summary>
        /// Updates a user base delegate mailbox .
        /// </summary>
        /// <param name="exchangePfMailboxDto"></param>
        /// <returns></returns>
        StatusDto DeleteMailboxDatabasePool(ExgUpdateMailboxDatabasePoolDto exchangePfMailboxDto);
        #endregion

        #region As ExgConfsController calls them (apiUserId first, the server role from the route)
        ExgMailBoxesDBDto GetAllExgMailbaoxesDB(int apiUserId, int serverRoleId, int organizationId, int userId, string filters, string sorts, int page, int pageSize);
        StatusDto AssignMailboxDatabasesToUser(int apiUserId, int userId, AssignExchangeDatabases input);
        StatusDto CreateMailBoxesDB(int apiUserId, int serverRoleId, ExgAddMailboxDatabaseDto input);
        StatusDto UpdateMailBoxesDB(int apiUserId, int serverRoleId, UpdateMailBoxDb input);
        StatusDto DeleteMailBoxDB(int apiUserId, int serverRoleId, string mailboxDatabaseName);
        ExchangePfMailboxesDto GetAllExgPublicMailbaoxes(int apiUserId, int serverRoleId, int userId);
        StatusDto CreatePublicMailBox(int apiUserId, int serverRoleId, ExchangePfMailboxDto input);
        StatusDto UpdatePublicMailBox(int apiUserId, int serverRoleId, UpdateExchangePfMailboxDto input);
        StatusDto DeletePublicMailBox(int apiUserId, int serverRoleId, string pfMailboxName);
        StatusDto PublicMailboxPermissions(int apiUserId, int serverRoleId, AssignPfMailBoxUsers input);
        ActiveSyncPoliciesDto GetAllPolicies(int apiUserId, int serverRoleId, string filters, string sorts, int page, int pageSize);
        StatusDto CreateActiveSyncPolicy(int apiUserId, int serverRoleId, ActiveSyncPolicyDto input);
        StatusDto UpdateActiveSyncPolicy(int apiUserId, int serverRoleId, ActiveSyncPolicyDto input);
        StatusDto SetActiveSyncPolicyAsDefault(int apiUserId, int serverRoleId, DefaultExchangePolicyDto input);
        StatusDto DeleteActiveSyncPolicy(int apiUserId, int serverRoleId, string policyName);
        ActiveSyncPolicyDto GetActiveSyncPolicy(int apiUserId, int serverRoleId, string policyName);
        OutlookAnywhrListDto GetAllOutlookAnywhareServers(int apiUserId, int serverRoleId, string casServer);
        StatusDto UpdateOutlookAnywhare(int apiUserId, int serverRoleId, OutlookAnywhrDto input);
        OwaMailboxPolicyDto GetAllOwaMailPolicies(int apiUserId, int serverRoleId);
        ExgMailBoxesDBPoolsDto GetAllExgMailbaoxesDBPools(int apiUserId, int serverRoleId, int organizationId, string filters, string sorts, int page, int pageSize);
        ExgMailBoxesDBPoolsDto GetExgMailbaoxesDBPool(int apiUserId, int serverRoleId, int organizationId, int mailboxDatabasePoolId, string filters, string sorts, int page, int pageSize);
        StatusDto CreateExchngeMbdbPool(int apiUserId, int serverRoleId, ExgAssignMailboxDatabaseToPoolDto input);
        StatusDto AssignMailBoxDatabasesToPool(int apiUserId, int serverRoleId, int mailboxDatabasePoolId, ExgAssignMailboxDatabaseToPoolDto input);
        StatusDto DeleteExchngeMbdbPool(int apiUserId, int mailboxDatabasePoolId);
        #endregion

        #region A mailbox user's settings (by the mailbox's identity in the organization)
        StatusDto ChangeUserMailboxPassword(ExchangeUserPasswordChangeDto input, int apiUserId, Commands.Infrastructure.ExgConfigurationOpContext context);
        System.Threading.Tasks.Task<ExchangeBulkUserListDto> CheckBulkMailboxFeasibility(ExchangeRecipientListDto input, Commands.Infrastructure.ExchangeProvisioningContext context);
        System.Threading.Tasks.Task<ExchangeMailboxUserPhotoDto> SetUserPhoto(UserPhotoDto input, Commands.Infrastructure.ExchangeProvisioningContext context);
        System.Threading.Tasks.Task<StatusDto> RemoveUserPhoto(UserPhotoDetailDto input, Commands.Infrastructure.ExchangeProvisioningContext context);
        StatusDto UpdateAccountExpiryDate(ExchangeMailboxDetailsDto input, Commands.Infrastructure.ExgConfigurationOpContext context);
        #endregion

        #region An organization's Exchange server as the mail-contact routes ask about it
        bool IsOrgOnPremises(int? organizationId);
        string GetExchangeServerCredDetails(int? organizationId, string columns);
        bool CheckMaxPasswordExpireTime(int? organizationId);
        int CheckXOnboardBasedOnOrg(int? organizationId);
        Models.CheckMailboxPlan CheckProvisionedM365Dedicateplan(int? organizationId);
        Models.CheckMailboxPlan CheckProvisionedM365SharedPlan(int? organizationId);
        bool EnableUserOnBoardClient(int? organizationId, string userPrincipalName);
        bool DisableUserOnBoardClient(int? organizationId, string userPrincipalName);
        #endregion
    }
}
