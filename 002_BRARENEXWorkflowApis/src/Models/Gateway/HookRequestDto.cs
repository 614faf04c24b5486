/*
 * Groups profile, transaction, gateway and logging data into one request object that
 * Newtonsoft.Json serializes.
 */
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class HookRequestDto
    {
        public HookBillingProfileDto UserProfile { get; set; }
        public HookTransactionDto Transaction { get; set; }
        public HookGatewayDto Gateway { get; set; }
        /// <summary>
        /// A null Logging is left out of the serialized JSON.
        /// </summary>
        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public HookLoggingDto Logging { get; set; }
    }
}
