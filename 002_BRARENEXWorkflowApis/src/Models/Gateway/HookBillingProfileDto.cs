/*
 * Carries a user's identity, contact and address fields plus optional card details as a plain data
 * object; the card number, Cvv2 and expiry fields are left out of Json.NET output when null, while
 * the other properties are written even when null.
 */
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class HookBillingProfileDto
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string EmailAddress { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string StateCode { get; set; }

        public string Country { get; set; }

        public string CountryCode { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string ZipCode { get; set; }

        public string FaxNo { get; set; }

        public string PhoneNo { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CreditCardNo { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Cvv2 { get; set; }

        /// <summary>
        /// Nullable, so an unset month is omitted from the JSON instead of being written as 0;
        /// ExpiryYear works the same way.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? ExpiryMonth { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? ExpiryYear { get; set; }

        public string Language { get; set; }
    }
}
