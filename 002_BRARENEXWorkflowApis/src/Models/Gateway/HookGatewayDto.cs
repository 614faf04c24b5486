/*
 * Groups a gateway's name and URL with its configuration pairs and optional custom fields;
 * NotifyUrl, ReturnUrl and CustomFields are dropped from Json.NET output when null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class HookGatewayDto
    {
        public string Name { get; set; }

        public string GatewayUrl { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string NotifyUrl { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ReturnUrl { get; set; }

        /// <summary>
        /// Has no ignore setting, so a null list is written as a JSON null rather than omitted.
        /// </summary>
        public List<HookGatewayConfigDto> ConfVariables { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<GatewayCustomVariablePostDto> CustomFields { get; set; }
    }
}
