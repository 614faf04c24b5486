/*
 * Holds a gateway's configuration: a header with credit card type ids, flags and owner, plus a
 * list of named variables, each with a value, description and help text. The header is a StatusDto
 * and each variable a StatsDto, so each also takes those base members.
 */
using System.Collections.Generic;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class GatewayConfigVariablesDto : StatusDto
    {
        public IList<int> CreditCardTypes { get; set; }
        public IList<GatewayConfigVariableDto> GatewayConfVariables { get; set; }
        public int GatewayId { get; set; }
        public bool IsConfigured { get; set; }
        public bool IsDefault { get; set; }
        public int OwnerId { get; set; }
        /// <summary>
        /// This property and the two below are marked IgnoreDataMember, so serializers that honor
        /// the attribute neither write nor read them.
        /// </summary>
        [IgnoreDataMember]
        public int GatewayCurrencyId { get; set; }
        [IgnoreDataMember]
        public decimal ExchangeRate { get; set; }
        [IgnoreDataMember]
        public decimal Multiplier { get; set; }
        public int TotalRecords { get; set; }
    }
    public class GatewayConfigVariableDto : StatsDto
    {
        public int GatewayConfigVariableId { get; set; }
        public string VariableName { get; set; }
        public string VariableDescription { get; set; }
        public bool IsFixed { get; set; }
        public bool IsPost { get; set; }
        public string HelpText { get; set; }
        public string VariableValue { get; set; }
    }
}
