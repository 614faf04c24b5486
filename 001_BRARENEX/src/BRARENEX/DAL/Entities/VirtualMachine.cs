using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class VirtualMachine : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string VirtualMachineName { get; set; }
        public string VirtualMachineGuid { get; set; }
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public int OwnerId { get; set; }
        public int OsTemplateId { get; set; }
        public int Cores { get; set; }
        public int Ram { get; set; }
        public int HardDisk { get; set; }
        public int VLanId { get; set; }
        public int State { get; set; }
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }
    }
}
