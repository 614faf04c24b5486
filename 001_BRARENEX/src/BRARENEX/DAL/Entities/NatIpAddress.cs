using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class NatIpAddress : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public string InternalIpAddress { get; set; }
        public string ExternalIpAddress { get; set; }
        public bool IsDeleted { get; set; }
    }
}
