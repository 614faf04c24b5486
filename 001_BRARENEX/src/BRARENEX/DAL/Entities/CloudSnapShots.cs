using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class CloudSnapShots : BusinessBaseObject
    {
        public int Id { get; set; }
        public int VirtualMachineId { get; set; }
        public string SnapShotName { get; set; }
        public string SnapShotGuid { get; set; }
        public System.DateTime CreatedDate { get; set; }
        public bool IsDeleted { get; set; }
    }
}
