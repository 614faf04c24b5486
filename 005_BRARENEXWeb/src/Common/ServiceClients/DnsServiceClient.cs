/*
 * Wraps the panel API's DNS routes for the web pages. Reads come back deserialized through the
 * base class's GetAsJsonAndDeserialize. Every write goes through the private Refusal helper, which
 * sends the model as JSON and turns any non-success answer into text. The methods that return a
 * bool or a DeleteModel only test whether that text is empty, so an empty string always means the
 * API answered with a success status.
 */
using System;
using System.Net.Http;
using System.Text;
using BRARENEX.Web.Models.Dns;
using BRARENEX.Web.Models.Support;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// DNS zones, their structure and DNSSEC, and reseller name servers, through the API's
    /// dns-zones routes. The calls that answer with a message give the API's refusal as text
    /// (empty when it was done).
    /// </summary>
    public class DnsServiceClient : ServiceClientBase
    {
        public string SetResellerDns(ResellerDnsModel resellerDnsModel, int userId)
        {
            return Refusal(HttpMethod.Post, "dns-zones/reseller-dns", resellerDnsModel);
        }

        public DnsZonesModel ListDnsZones(DnsZoneSearchModel searchModel)
        {
            // Every filter is always sent, even when it is empty. A null zone name goes as an
            // empty value, and the name is escaped so a space or & cannot split the query. Numbers
            // go as they are, e.g. OwnerId 0 becomes OwnerId=0.
            return GetAsJsonAndDeserialize<DnsZonesModel>("dns-zones?DnsZoneName=" + Uri.EscapeDataString(searchModel.DnsZoneName ?? "")
                + "&OwnerId=" + searchModel.OwnerId + "&WebsiteId=" + searchModel.WebsiteId + "&Page=" + searchModel.CurrentPage + "&PageSize=" + searchModel.PageSize);
        }

        public DnsZoneModel GetDnsZone(int dnsZoneId)
        {
            return GetAsJsonAndDeserialize<DnsZoneModel>("dns-zones/" + dnsZoneId);
        }

        public string SetDnsZone(DnsZoneModel dnsModel)
        {
            return Refusal(HttpMethod.Post, "dns-zones", dnsModel);
        }

        public string UpdateDnsZone(UpdateDnsZoneModel dnsModel)
        {
            return Refusal(HttpMethod.Put, "dns-zones/" + dnsModel.DnsZoneId, dnsModel);
        }

        public DeleteModel DeleteDnsZone(int dnsZoneId, int userId, string apiKey)
        {
            var refusal = Refusal(HttpMethod.Delete, "dns-zones/" + dnsZoneId, null);
            // The refusal text becomes ErrorMessage, so an empty ErrorMessage marks a successful
            // delete.
            return new DeleteModel { PrimaryKey = dnsZoneId, ErrorMessage = refusal };
        }

        public DnsAdvEditorModel GetDnsZoneStructure(int dnsZoneId)
        {
            var structure = GetAsJsonAndDeserialize<DnsAdvEditorModel>("dns-zones/structure/" + dnsZoneId);
            // The id is overwritten with the argument. UpdateDnsZoneStructure builds its route
            // from DnsZoneId, so this makes it write back to the zone that was read.
            structure.DnsZoneId = dnsZoneId;
            return structure;
        }

        public bool UpdateDnsZoneStructure(DnsAdvEditorModel input)
        {
            // True only when the PUT got a success status; the API's message is dropped.
            return string.IsNullOrEmpty(Refusal(HttpMethod.Put, "dns-zones/structure/" + input.DnsZoneId, input));
        }

        /// <summary>Tests the SimpleDNS settings against the DNS server of serverId.</summary>
        public bool CheckSimpleDnsConnectivity(string apiUrl, string userId, string password, int serverId = 0)
        {
            // With no serverId given, the route names server 0.
            return string.IsNullOrEmpty(Refusal(HttpMethod.Put, "simpledns/" + serverId + "/connectivity",
                new SimpleDnsAuthenticationSettingsModel { ApiUrl = apiUrl, UserId = userId, UserPassword = password }));
        }

        public bool DnsZoneInstallDnsSec(int dnsZoneId, int userId, out string result)
        {
            // An empty object is sent so the PUT carries the JSON body {}. Passing null would send
            // no content at all.
            result = Refusal(HttpMethod.Put, "dns-zones/dnssec/" + dnsZoneId + "/sign", new { });
            return string.IsNullOrEmpty(result);
        }

        public DnsSecServerModel GetDnsSecKey(int dnsZoneId)
        {
            return GetAsJsonAndDeserialize<DnsSecServerModel>("dns-zones/dnssec/" + dnsZoneId + "/ds-key");
        }

        /// <summary>Sends the call; empty when the API did it, else the API's message (or the status).</summary>
        private string Refusal(HttpMethod method, string route, object input)
        {
            var request = new HttpRequestMessage(method, route);
            if (input != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json");
            }
            // The call blocks on Result. A failure of the transport itself is not caught here and
            // reaches the caller wrapped in an AggregateException.
            using (var response = HttpRequest.SendAsync(request).Result)
            {
                if (response.IsSuccessStatusCode)
                {
                    return "";
                }
                // The body is read only on failure.
                var body = response.Content.ReadAsStringAsync().Result;
                try
                {
                    var answer = JObject.Parse(body);
                    var message = (string)answer["Message"];
                    var errors = answer["Errors"] as JArray;
                    // When Message is missing or empty, the reason phrase is returned. When
                    // Message has a non-empty Errors array, each element's text is joined, e.g.
                    // "Invalid zone: name taken; ttl too low". Otherwise the Message is returned
                    // alone.
                    return string.IsNullOrEmpty(message) ? response.ReasonPhrase : errors != null && errors.Count > 0 ? message + ": " + string.Join("; ", errors) : message;
                }
                catch (JsonException)
                {
                    // A body that is not a JSON object is returned as it stands. An empty body
                    // falls back to the status's reason phrase.
                    return string.IsNullOrEmpty(body) ? response.ReasonPhrase : body;
                }
            }
        }
    }
}
