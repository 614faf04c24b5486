/*
 * Plain data holder for four strings: redirection URL, status, status detail and gateway response.
 */
namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class HookResponseDto
    {
        public string RedirectionUrl { get; set; }
        public string Status { get; set; }
        public string StatusDetail { get; set; }
        public string GatewayResponse { get; set; }
    }
}
