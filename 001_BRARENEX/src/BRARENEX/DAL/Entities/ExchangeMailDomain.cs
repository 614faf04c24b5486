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
    }
}
