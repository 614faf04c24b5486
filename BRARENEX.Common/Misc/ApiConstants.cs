namespace BRARENEX.Common
{
    /// <summary>
    /// Route parts of the clients that build their routes from these. Where the API has no route of
    /// the job (repositories, Skype response queues) and the code holds no values for these, each
    /// constant's value is its own name.
    /// </summary>
    public static class ApiConstants
    {
        public const string RepositoryController = "RepositoryController";
        public const string GetAllRepositories = "GetAllRepositories";
        public const string AddRepository = "AddRepository";
        public const string DeleteRepository = "DeleteRepository";
        public const string GetRepositoryDetail = "GetRepositoryDetail";

        // The Active Directory users client's route parts (no page calls that client yet)
        public const string ActiveDirectoryUsersController = "ActiveDirectoryUsersController";
        public const string AddActiveDirectoryUser = "AddActiveDirectoryUser";
        public const string ChangeActiveDirectoryUserPassword = "ChangeActiveDirectoryUserPassword";
        public const string DeleteActiveDirectoryUser = "DeleteActiveDirectoryUser";
        public const string EnableDisableActiveDirectoryUser = "EnableDisableActiveDirectoryUser";
        public const string GetActiveDirectoryUserDetail = "GetActiveDirectoryUserDetail";
        public const string GetAdObjectGeneralProfile = "GetAdObjectGeneralProfile";
        public const string GetAllUsers = "GetAllUsers";
        public const string GetGeneralProfile = "GetGeneralProfile";
        public const string GetUserAccountSettings = "GetUserAccountSettings";
        public const string GetUserGeneralProfile = "GetUserGeneralProfile";
        public const string UpdateActiveDirectoryUserGeneralProfile = "UpdateActiveDirectoryUserGeneralProfile";
        public const string UpdateUserAccountSettings = "UpdateUserAccountSettings";

        // The Active Directory organizations client's route parts: the API's organizations routes
        public const string ActiveDirectoryOrganizationController = "organizations/";
        public const string GetAllActiveDirectoryOrganizations = "active-directory";
        public const string AddOrganization = "active-directory";
        public const string DeleteOrganization = "/active-directory";
        public const string AddSubOrganization = "active-directory/sub-ou";
        public const string ImportActiveDirectoryOrganizations = "active-directory/import";

        // The Skype response-queues client's route parts (the API has no response-queue routes)
        public const string SkypeResponseQueuesController = "SkypeResponseQueuesController";
        public const string GetAllSkypeResponseQueues = "GetAllSkypeResponseQueues";
        public const string AddSkypeResponseQueue = "AddSkypeResponseQueue";
        public const string DeleteSkypeResponseQueue = "DeleteSkypeResponseQueue";
        public const string GetSkypeResponseQueueDetail = "GetSkypeResponseQueueDetail";
        public const string UpdateSkypeResponseQueue = "UpdateSkypeResponseQueue";
    }
}
