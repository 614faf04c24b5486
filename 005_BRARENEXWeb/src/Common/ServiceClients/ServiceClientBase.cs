using System;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Base of the clients of the Workflow API: the API base URL comes from the ApiBaseUrl app setting,
    /// and a signed-in session adds `Authorization: Basic base64(username:token)` to every call.
    /// </summary>
    public abstract class ServiceClientBase
    {
        public const string ApiBaseUrlKey = "ApiBaseUrl";
        public const string TokenSessionKey = "bearerToken";
        public const string UserNameSessionKey = "UserName";

        protected ServiceClientBase()
        {
            HttpRequest = new HttpClient { BaseAddress = new Uri(ConfigurationManager.AppSettings[ApiBaseUrlKey]) };
            HttpRequest.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var session = HttpContext.Current?.Session;
            var userName = session?[UserNameSessionKey] as string;
            var token = session?[TokenSessionKey] as string;
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(token))
            {
                HttpRequest.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + token)));
            }
        }

        /// <summary>
        /// Client of the API, addressed relative to the API base URL.
        /// </summary>
        protected HttpClient HttpRequest { get; }

        /// <summary>The client of the API (the clients that build their own URIs call it so).</summary>
        protected HttpClient CreateWebClient()
        {
            return HttpRequest;
        }

        protected string GetFullWebApiServiceUri(string relativeUri)
        {
            return new Uri(HttpRequest.BaseAddress, relativeUri).ToString();
        }

        /// <summary>
        /// GETs the route and reads its JSON body; a status other than 2xx throws.
        /// </summary>
        protected T GetAsJsonAndDeserialize<T>(string route)
        {
            return Deserialize<T>(HttpRequest.GetAsync(route).Result);
        }

        /// <summary>
        /// Sends the input as JSON with the given verb and reads the JSON body; a status other than 2xx throws.
        /// </summary>
        protected TOut SendAsJsonAndDeserialize<TIn, TOut>(HttpMethod method, string route, TIn input)
        {
            var request = new HttpRequestMessage(method, route)
            {
                Content = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json")
            };
            return Deserialize<TOut>(HttpRequest.SendAsync(request).Result);
        }

        private static T Deserialize<T>(HttpResponseMessage response)
        {
            using (response)
            {
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
