namespace BRARENEX.Common
{
    /// <summary>
    /// Route parts of the repositories client. The API has no repositories routes and the code
    /// holds no values for these, so each constant's value is its own name.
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
    }
}
