using System.Linq;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ExchangeMailDomain : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DomainType { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsOffice365 { get; set; }
        public bool IsVerified { get; set; }
        public string DomainName { get; set; }
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
        /// <summary>
        /// The Office 365 subscription whose licences the domain's public folders take: the first
        /// active one of its organization (none for a domain that is not an Office 365 one).
        /// </summary>
        public int? Office365SubscriptionId => IsOffice365
            ? new Core.UnitOfWork().Repository<O365Subscription>().Where(x => x.OrganizationId == OrganizationId && x.IsActive && x.ParentSubscriptionId == null)
                .OrderBy(x => x.Id).Select(x => (int?)x.Id).FirstOrDefault()
            : null;

        /// <summary>The host (owner) the domain is provisioned under.</summary>
        public int HostId => OwnerId;

        /// <summary>The Office 365 domains of the domain's organization.</summary>
        public List<ExchangeMailDomain> LinkedO365Domains =>
            new Core.UnitOfWork().Repository<ExchangeMailDomain>().Where(x => x.OrganizationId == OrganizationId && x.IsOffice365).ToList();

        /// <summary>The domain's id under the name the Office 365 public folders read it by.</summary>
        [LinqToDB.ExpressionMethod(nameof(IdExpression))]
        public int ExchangeMailDomainId => Id;

        private static System.Linq.Expressions.Expression<System.Func<ExchangeMailDomain, int>> IdExpression() => x => x.Id;
    }
}
