using BRARENEX.Web.Common.WebUtilities;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Exchange;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Each method calls one api/ExchangeTransportRule route for mail-flow rules and adds no logic
    /// of its own.
    /// </summary>
    public class ExchangeTransportRuleServiceClient : ServiceClientBase
    {
        /// <summary>
        /// This call has no request body. The false is its only argument, so this overload differs
        /// from the body-carrying calls.
        /// </summary>
        public ExchangeTransRuleConditionsListModel GetTransportRuleConditions()
        {
            return CallApi<ExchangeTransRuleConditionsListModel>("api/ExchangeTransportRule/GetTransportRuleConditions", false);
        }

        public ExchangeTransRuleActionsListModel GetTransportRuleActions()
        {
            return CallApi<ExchangeTransRuleActionsListModel>("api/ExchangeTransportRule/GetTransportRuleActions", false);
        }

        /// <summary>
        /// The returned model comes from the backend, so callers should take identifiers from it
        /// rather than from the input.
        /// </summary>
        public ExchangeTransportRuleModel AddExchangeTransRule(ExchangeTransportRuleModel transRuleDetails)
        {
            return CallApi<ExchangeTransportRuleModel>("api/ExchangeTransportRule/AddExchangeTransRule", transRuleDetails);
        }

        /// <summary>
        /// Unlike the other list calls, this search does not pass the trailing false.
        /// </summary>
        public ExchangeTransportRulesListModel ListExchangeTransportRules(ExchangeTransRuleSearchModel searchDetail)
        {
            return CallApi<ExchangeTransportRulesListModel>("api/ExchangeTransportRule/ListExchangeTransportRules", searchDetail);
        }

        public StatusModel DeleteExchangeTransportRules(int transportRuleId)
        {
            return CallApi<StatusModel>("api/ExchangeTransportRule/DeleteExchangeTransportRules", transportRuleId);
        }

        /// <summary>
        /// Enabling and disabling share one route. The model sent decides which happens, and a
        /// StatusModel comes back.
        /// </summary>
        public StatusModel EnableDisableMailFlowRule(ExchangeTransportRuleModel transRuleDetails)
        {
            return CallApi<StatusModel>("api/ExchangeTransportRule/EnableDisableMailFlowRule", transRuleDetails);
        }

        public ExchangeTransportRuleModel GetExchangeTransportRuleDetails(int transportRuleId)
        {
            return CallApi<ExchangeTransportRuleModel>("api/ExchangeTransportRule/GetExchangeTransportRuleDetails", transportRuleId);
        }

        /// <summary>
        /// This takes no arguments and passes only false, in the same way as the condition and
        /// action lookups.
        /// </summary>
        public ExchangeTransRuleCondDependencyListModel GetAllConditionDependencies()
        {
            return CallApi<ExchangeTransRuleCondDependencyListModel>("api/ExchangeTransportRule/GetAllConditionDependencies", false);
        }
    }
}
