using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ExchangeOrganizationOffersReport : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public int CResourceId { get; set; }
        public string CResourceName { get; set; }
        public int CResourceUsedQty { get; set; }
    }
}
