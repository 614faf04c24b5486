namespace BRARENEX.Workflow.Apis.Models.Repositories
{
    /// <summary>The DTOs IRepositoriesTransaction names (it is called by nothing yet, so they carry no members).</summary>
    public class RepositoryDto
    {
    }

    public class RepositoriesDto
    {
    }

    public class RepositorySearchDto
    {
    }
}
