using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class LoadBalancerSetting : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int UserLBSId { get; set; }
        public int DefaultLBSId { get; set; }
    }
}
