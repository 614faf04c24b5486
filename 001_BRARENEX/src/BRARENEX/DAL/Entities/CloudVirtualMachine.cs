/*
 * A row of the CloudVirtualMachine table. DatabaseSchema finds this class by reflection, makes Id
 * its identity key and every property a column, and adds any column an older table lacks.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class CloudVirtualMachine : BusinessBaseObject
    {
        public int Id { get; set; }
        public string CloudType { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Kept as a string, so it maps to a text column, not to a GUID type.
        /// </summary>
        public string VirtualMachineGuid { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public int CloudOsTemplateId { get; set; }
        public string InstanceSize { get; set; }
        public string IpAddress { get; set; }
        public string Status { get; set; }
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }
    }
}
