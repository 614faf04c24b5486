using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ExchangeMailDomain : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DomainName { get; set; }
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
    }
}
