using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class DedicatedServerSetting : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ServerId { get; set; }
        public int UserId { get; set; }
        public bool IsShared { get; set; }
    }
}
