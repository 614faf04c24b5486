/*
 * Lists hosting services from the HostingService table inside a unit-of-work scope, orders them by
 * display name and maps them to DTOs.
 */
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The hosting services that composite resources are grouped by (HostingService table).</summary>
    public class HostingServiceTransaction : TransactionBase, IHostingServiceTransaction
    {
        public HostingServiceTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public HostingServicesDto GetAllHostingServices(HostingServiceSearchDto input = null)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<HostingService>().AsQueryable();
                // With no search input, or when IncludeInactive is false, only active services are
                // returned.
                if (input == null || !input.IncludeInactive)
                {
                    query = query.Where(x => x.IsActive);
                }
                var services = query.OrderBy(x => x.DisplayName).ToList();
                // ToList has already loaded the rows, so the scope is completed before the DTOs
                // are built.
                scope.Complete();
                var dto = new HostingServicesDto();
                dto.AddRange(services.Select(x => new HostingServiceDto { HostingServiceId = x.Id, Name = x.Name, DisplayName = x.DisplayName, Description = x.Description, IsActive = x.IsActive }));
                return dto;
            }
        }
    }
}
