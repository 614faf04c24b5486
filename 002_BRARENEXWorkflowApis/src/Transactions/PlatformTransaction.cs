/*
 * Returns every platform as an id and name pair in one read-only unit of work, ordered by id. The
 * answer always carries Code "200" with Success true, even when the list is empty.
 */
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models.Platform;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The platforms servers run (Platform rows).</summary>
    public class PlatformTransaction : TransactionBase, IPlatformTransaction
    {
        public PlatformTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public PlatformsDto GetPlatforms()
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The rows are read with ToList first, and the mapping to DTOs then runs in
                // memory.
                var platforms = new UnitOfWork().Repository<BRARENEX.DAL.Entities.Platform>().OrderBy(x => x.Id).ToList()
                    .Select(x => new PlatformDto { Id = x.Id, Name = x.Name }).ToList();
                scope.Complete();
                return new PlatformsDto { Platforms = platforms, Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            }
        }
    }
}
