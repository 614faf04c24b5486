/*
 * Search criteria for transport rules: an organization ID and a rule name.
 */
namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeTransRuleSearchDto
    {
        public int OrganizationId { get; set; }
        public string TransportRuleName { get; set; }
    }
}
