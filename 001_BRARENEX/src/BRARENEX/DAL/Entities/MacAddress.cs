using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class MacAddress : BusinessBaseObject
    {
        public int Id { get; set; }
        public string MACAddress { get; set; }
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public int VirtualMachineId { get; set; }
        public int? OrganizationId { get; set; }
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }
    }
}
