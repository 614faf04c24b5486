using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Exchange;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Each method calls one exchange/transport-rules route of the API for mail-flow rules and adds
    /// no logic of its own.
    /// </summary>
    public class ExchangeTransportRuleServiceClient : ServiceClientBase
    {
        public ExchangeTransRuleConditionsListModel GetTransportRuleConditions()
        {
            return CallApi<ExchangeTransRuleConditionsListModel>("GET exchange/transport-rules/conditions", null);
        }

        public ExchangeTransRuleActionsListModel GetTransportRuleActions()
        {
            return CallApi<ExchangeTransRuleActionsListModel>("GET exchange/transport-rules/actions", null);
        }

        /// <summary>
        /// The returned model comes from the backend, so callers should take identifiers from it
        /// rather than from the input.
        /// </summary>
        public ExchangeTransportRuleModel AddExchangeTransRule(ExchangeTransportRuleModel transRuleDetails)
        {
            return CallApi<ExchangeTransportRuleModel>("POST exchange/transport-rules", transRuleDetails);
        }

        public ExchangeTransportRulesListModel ListExchangeTransportRules(ExchangeTransRuleSearchModel searchDetail)
        {
            return CallApi<ExchangeTransportRulesListModel>("GET exchange/transport-rules/rules-list", searchDetail);
        }

        public StatusModel DeleteExchangeTransportRules(int transportRuleId)
        {
            return CallStatus("DELETE exchange/transport-rules/{0}", null, transportRuleId);
        }

        /// <summary>
        /// Enabling and disabling share one route. The model sent decides which happens, and a
        /// StatusModel comes back.
        /// </summary>
        public StatusModel EnableDisableMailFlowRule(ExchangeTransportRuleModel transRuleDetails)
        {
            return CallStatus("PUT exchange/transport-rules/{0}", new { RuleState = !transRuleDetails.IsDisabled }, transRuleDetails.TransportRuleId);
        }

        public ExchangeTransportRuleModel GetExchangeTransportRuleDetails(int transportRuleId)
        {
            return CallApi<ExchangeTransportRuleModel>("GET exchange/transport-rules/{0}/rules-details", transportRuleId);
        }

        public ExchangeTransRuleCondDependencyListModel GetAllConditionDependencies()
        {
            return CallApi<ExchangeTransRuleCondDependencyListModel>("GET exchange/transport-rules/rules-condition-dependencies", null);
        }

        /// <summary>The rule of that id (the rule form's names for the calls above).</summary>
        public ExchangeTransportRuleModel GetRuleByRuleId(int transportRuleId) => GetExchangeTransportRuleDetails(transportRuleId);

        /// <summary>Adds the rule; answers its id, 0 when the API refuses it. The API changes a rule only by enabling or disabling it.</summary>
        public int AddEditExchTransRule(ExchangeTransportRuleModel transRuleDetails)
        {
            // The API's rule takes no null where the form leaves one (its priority): unset values are not sent.
            var rule = Newtonsoft.Json.Linq.JObject.FromObject(transRuleDetails, Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }));
            var result = transRuleDetails.TransportRuleId > 0 ? null : CallOperation("POST exchange/transport-rules", rule);
            return result == null || result.OperationFailed() ? 0 : (int?)result.Data?["TransportRuleId"] ?? 0;
        }

        public System.Collections.Generic.List<ExchangeTransportRuleModel> GetFilteredList(ExchangeTransRuleSearchModel searchDetail) =>
            ListExchangeTransportRules(searchDetail)?.ExchangeTransportRules ?? new System.Collections.Generic.List<ExchangeTransportRuleModel>();

        public StatusModel DeleteExchTransRule(int transportRuleId) => DeleteExchangeTransportRules(transportRuleId);

        public StatusModel EnableDisableMailFlowRules(int transportRuleId, bool isDisabled) =>
            EnableDisableMailFlowRule(new ExchangeTransportRuleModel { TransportRuleId = transportRuleId, IsDisabled = isDisabled });
    }
}
