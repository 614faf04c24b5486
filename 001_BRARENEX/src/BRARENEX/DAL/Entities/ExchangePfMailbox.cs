using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ExchangePfMailbox : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string Name { get; set; }
    }
}
