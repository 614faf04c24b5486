using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.VirtualizationServer
{
    /// <summary>What inspecting a template's virtual hard disk tells.</summary>
    public class VHDDetailsDto : StatusDto
    {
        public string Path { get; set; }
    }
}
