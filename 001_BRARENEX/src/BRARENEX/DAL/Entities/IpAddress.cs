/*
 * An IP address row keyed by its generated Id. Address, network and gateway are text columns;
 * ServerId, ServerRoleId, UserId and VirtualMachineId are plain ints with no mapped association.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class IpAddress : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Address { get; set; }
        public string NetworkAddress { get; set; }
        public int CIDRNotation { get; set; }
        public string Gateway { get; set; }
        public string IpType { get; set; }
        public int ServerId { get; set; }
        public int ServerRoleId { get; set; }
        public int UserId { get; set; }
        public int VirtualMachineId { get; set; }
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }
    }
}
