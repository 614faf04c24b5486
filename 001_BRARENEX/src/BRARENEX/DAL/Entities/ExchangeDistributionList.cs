using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses: a distribution list of an
    /// Exchange organization (static, or dynamic with its rule), its Exchange server keeping the rest.
    /// </summary>
    public class ExchangeDistributionList : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string ListType { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int ProvisionStatus { get; set; }
    }
}
