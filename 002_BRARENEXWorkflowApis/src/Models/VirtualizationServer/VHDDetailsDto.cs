using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.VirtualizationServer
{
    /// <summary>What inspecting a template's virtual hard disk tells.</summary>
    public class VHDDetailsDto : StatusDto
    {
        public string Path { get; set; }
        /// <summary>VHD or VHDX, and the machines of the host made from the disk.</summary>
        public string VhdFormat { get; set; }
        public System.Collections.Generic.IList<string> VirtualMachines { get; set; }
    }
}
