/*
 * Declares repository management: combined add-or-update, search, reading one, and delete with the
 * acting apiUserId.
 */
using BRARENEX.Workflow.Apis.Models.Repositories;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IRepositoriesTransaction
    {
        RepositoryDto AddUpdateRepository(RepositoryDto repository);

        RepositoriesDto GetAllRepositories(RepositorySearchDto repositorySearch);

        RepositoryDto GetRepositoryDetails(int repositoryId);

        StatusDto DeleteRepository(int repositoryId, int apiUserId);
    }
}
