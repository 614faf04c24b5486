namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    /// <summary>A custom field a gateway takes with a payment.</summary>
    public class GatewayCustomVariablePostDto
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
