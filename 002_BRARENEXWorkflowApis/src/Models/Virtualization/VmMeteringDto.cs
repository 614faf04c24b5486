/*
 * Identifies a virtual machine by name, version, virtualization server type and server id, and
 * carries no status fields.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Invoice;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    public class VmMeteringDto
    {
        public string VirtualMachineName { get; set; }
        public int VirtualMachineVersion { get; set; }
        public string VirtulizationServerType { get; set; }
        public int ServerId { get; set; }
    }
}
