/*
 * Holds the data for a payment gateway's configuration screen: its variables, accepted card types,
 * and flags for whether it is configured and whether it is the default.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Gateway
{
    public class GatewayConfigVariablesModel : TemplateModel
    {
        /// <summary>
        /// Card types are held as integer ids, not names.
        /// </summary>
        public IList<int> CreditCardTypes { get; set; }
        public IList<GatewayConfigVariableModel> GatewayConfVariables { get; set; }
        public int GatewayId { get; set; }
        public bool IsConfigured { get; set; }
        public bool IsDefault { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>A variable of a payment gateway's configuration.</summary>
    public class GatewayConfigVariableModel
    {
    }
}
