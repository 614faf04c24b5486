namespace BRARENEX.Web.Models.Repositories
{
    // The backup repositories of the repositories client; its callers read none of their members.
    public class RepositoryModel
    {
    }

    public class RepositoriesModel
    {
    }

    public class RepositorySearchModel
    {
    }
}
