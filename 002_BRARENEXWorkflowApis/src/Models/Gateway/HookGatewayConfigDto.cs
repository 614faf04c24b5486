/*
 * Holds one name/value pair, both strings, for gateway configuration lists.
 */
namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class HookGatewayConfigDto
    {
        public string VariableName { get; set; }

        public string Value { get; set; }
    }
}
