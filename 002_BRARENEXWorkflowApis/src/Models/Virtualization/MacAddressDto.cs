/*
 * Carries one MAC address record with its server, virtual machine and organization links, plus
 * status fields inherited from StatusDto.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    public class MacAddressDto : StatusDto
    {
        public int MacAddressId { get; set; }

        /// <summary>The id, as the first commit's MAC-address procedures name it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id { get => MacAddressId; set => MacAddressId = value; }

        /// <summary>Who deletes it, as the delete procedure takes it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int? DeletedByUserId { get => DeletedBy; set => DeletedBy = value ?? 0; }
        /// <summary>
        /// Required makes model validation reject a request that has no MACAddress.
        /// </summary>
        [Required]
        public string MACAddress { get; set; }
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public int VirtualMachineId { get; set; }
        public int? OrganizationId { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// DeletedByUserId reads and writes this field, and setting that alias to null stores 0
        /// here, so DeletedBy is never null.
        /// </summary>
        public int DeletedBy { get; set; }
        public string Limit { get; set; }
        public string VirtualMachineName { get; set; }
        public string ServerName { get; set; }
        public string ServerIP { get; set; }
    }
}
