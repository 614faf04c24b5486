/*
 * Records that one transport rule condition depends on another condition, and gives each such link
 * its own ID.
 */
namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeTransRuleCondDependencyDto
    {
        public int TransRulesCondDependenciesId
        {
            get;
            set;
        }

        public int TransRuleConditionId
        {
            get;
            set;
        }

        public int DependsOnConditionId
        {
            get;
            set;
        }
    }
}
