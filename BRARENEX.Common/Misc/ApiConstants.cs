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
    }
}
