using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Providers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The providers (Providers rows) by role type, and one provider's details.</summary>
    public partial class ProviderTransaction : TransactionBase, IProviderTransaction
    {
        public ProviderTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The providers of the role type (every provider when it is 0).</summary>
        public ProvidersDto GetProviderTypes(ProviderSearchDto providerType)
        {
            var roleTypeId = providerType?.RoleTypeId ?? 0;
            return new ProvidersDto
            {
                Providers = Providers().Where(x => roleTypeId == 0 || x.RoleTypeId == roleTypeId).Select(ToDto).ToList(),
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        /// <summary>The provider, or a 404 status when there is none with that id.</summary>
        public ProviderDto GetProviderDetail(int providerId)
        {
            var provider = Providers().FirstOrDefault(x => x.Id == providerId);
            return provider == null
                ? new ProviderDto { Id = providerId, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "provider not found" }
                : ToDto(provider);
        }

        /// <summary>The public providers of the role type (of every role type when it is 0).</summary>
        public ProviderDto[] GetPublicProviders(int roleTypeId)
        {
            return Providers().Where(x => x.IsPublic && (roleTypeId == 0 || x.RoleTypeId == roleTypeId)).Select(ToDto).ToArray();
        }

        private static System.Collections.Generic.List<Providers> Providers()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var providers = new UnitOfWork().Repository<Providers>().OrderBy(x => x.Id).ToList();
                scope.Complete();
                return providers;
            }
        }

        private static ProviderDto ToDto(Providers provider)
        {
            return new ProviderDto
            {
                Id = provider.Id,
                Name = provider.Name,
                RoleTypeId = provider.RoleTypeId,
                IsPublic = provider.IsPublic,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }
    }
}
