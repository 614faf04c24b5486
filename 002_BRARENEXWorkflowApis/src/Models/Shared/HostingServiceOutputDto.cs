namespace BRARENEX.Workflow.Apis.Models.Shared
{
    /// <summary>A hosting service as the composite-resource categories route answers it.</summary>
    public class HostingServiceOutputDto
    {
        public int HostingServiceId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
    }
}
