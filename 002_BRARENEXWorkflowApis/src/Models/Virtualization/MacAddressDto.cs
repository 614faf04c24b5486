using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    /// <summary>
    /// One hardware address record. Only MACAddress is marked Required.
    /// </summary>
    public class MacAddressDto : StatusDto
    {
        public int MacAddressId { get; set; }
        [Required]
        public string MACAddress { get; set; }
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public int VirtualMachineId { get; set; }
        public int? OrganizationId { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// With IsDeleted and DeletedBy both present, a zero DeletedBy can mean no deletion.
        /// </summary>
        public int DeletedBy { get; set; }
        public string Limit { get; set; }
        public string VirtualMachineName { get; set; }
        public string ServerName { get; set; }
        public string ServerIP { get; set; }
    }
}
