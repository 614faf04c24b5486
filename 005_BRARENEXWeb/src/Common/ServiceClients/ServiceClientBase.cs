using System;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRARENEX.Web.Models.Common;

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

        /// <summary>
        /// Calls "VERB route" (POST when no verb leads): {0}, {1}... in the route take the route
        /// values, or a plain input (a number or a text); a GET or DELETE sends the input's values
        /// as the query, the other verbs send it as JSON. A status other than 2xx throws.
        /// </summary>
        protected T CallApi<T>(string route, object input, params object[] routeValues)
        {
            return Deserialize<T>(Send(route, input, routeValues));
        }

        protected System.Threading.Tasks.Task<TOut> ExecutePostTaskAsync<TIn, TOut>(string route, TIn input)
        {
            return System.Threading.Tasks.Task.FromResult(SendAsJsonAndDeserialize<TIn, TOut>(HttpMethod.Post, route, input));
        }

        protected System.Threading.Tasks.Task<T> ExecuteGetTaskAsync<T>(string route)
        {
            return System.Threading.Tasks.Task.FromResult(GetAsJsonAndDeserialize<T>(route));
        }

        protected System.Threading.Tasks.Task<TOut> ExecutePutTaskAsync<TIn, TOut>(string route, TIn input)
        {
            return System.Threading.Tasks.Task.FromResult(SendAsJsonAndDeserialize<TIn, TOut>(HttpMethod.Put, route, input));
        }

        /// <summary>DELETEs the route with the input as its JSON body.</summary>
        protected System.Threading.Tasks.Task<TOut> ExecuteDeleteTaskAsync<TIn, TOut>(string route, TIn input)
        {
            return System.Threading.Tasks.Task.FromResult(SendAsJsonAndDeserialize<TIn, TOut>(HttpMethod.Delete, route, input));
        }

        /// <summary>DELETEs the route; the status tells whether it succeeded.</summary>
        protected System.Threading.Tasks.Task<Models.Shared.StatusModel> ExecuteDeleteTaskAsync(string route)
        {
            using (var response = HttpRequest.DeleteAsync(route).Result)
                return System.Threading.Tasks.Task.FromResult(new Models.Shared.StatusModel { Code = (int)response.StatusCode, IsSuccessful = response.IsSuccessStatusCode });
        }

        protected System.Threading.Tasks.Task<TOut> CallPostAsJsonAsyncAndDeserialize<TOut, TIn>(string route, TIn input)
        {
            return System.Threading.Tasks.Task.FromResult(CallApi<TOut>(route, input));
        }

        /// <summary>
        /// CallApi's call, answered as an APIOperationResult: failed when the status is not 2xx or
        /// the body says so (success false, or Success false with a Code), with the body's message.
        /// </summary>
        protected APIOperationResult CallOperation(string route, object input = null, params object[] routeValues)
        {
            try
            {
                using (var response = Send(route, input, routeValues))
                {
                    var text = response.Content?.ReadAsStringAsync().Result;
                    var body = string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text);
                    var result = new APIOperationResult { Data = body, StatusCode = (int)response.StatusCode };
                    var item = body as JObject;
                    var failed = !response.IsSuccessStatusCode || item?["success"]?.Type == JTokenType.Boolean && !(bool)item["success"]
                        || item?["Success"]?.Type == JTokenType.Boolean && !(bool)item["Success"] && item["Code"]?.Type == JTokenType.String;
                    if (failed)
                    {
                        result.ErrorList.Add(new ApiErrorModel { Message = (string)item?["message"] ?? (string)item?["Message"] ?? response.ReasonPhrase });
                    }
                    return result;
                }
            }
            catch (Exception exception) when (exception is HttpRequestException || exception is AggregateException || exception is JsonException)
            {
                return APIOperationResult.Failed(exception.GetBaseException().Message);
            }
        }

        /// <summary>CallOperation's answer as a StatusModel (the status code, success, the first error).</summary>
        protected BRARENEX.Web.Models.Shared.StatusModel CallStatus(string route, object input = null, params object[] routeValues)
        {
            var result = CallOperation(route, input, routeValues);
            return new BRARENEX.Web.Models.Shared.StatusModel { Code = result.StatusCode, IsSuccessful = !result.OperationFailed(), Message = result.ErrorList.FirstOrDefault()?.Message };
        }

        /// <summary>The Skype clients' calls: POST and PUT of the input as JSON, GET and DELETE of the route; the answer as it comes.</summary>
        protected HttpResponseMessage PostAsJsonAsync<T>(string route, T input) => HttpRequest.PostAsJsonAsync(route, input).Result;

        protected HttpResponseMessage PutAsJsonAsync<T>(string route, T input) => HttpRequest.PutAsJsonAsync(route, input).Result;

        protected HttpResponseMessage GetAsync(string route) => HttpRequest.GetAsync(route).Result;

        protected HttpResponseMessage DeleteAsync(string route) => HttpRequest.DeleteAsync(route).Result;

        /// <summary>The older clients' helpers: "VERB route" as CallApi has it; the session's Basic header stands for the credential bytes.</summary>
        protected T GetContent<T>(string route, string accept, byte[] credentials)
        {
            return CallApi<T>(route, null);
        }

        protected TOut GetContent<TIn, TOut>(string route, TIn input, string accept, byte[] credentials)
        {
            return CallApi<TOut>(route, input);
        }

        protected TOut Add<TIn, TOut>(string route, TIn input, string accept, byte[] credentials)
        {
            return CallApi<TOut>(route, input);
        }

        protected TOut GetDetails<TIn, TOut>(string route, object input = null)
        {
            return CallApi<TOut>(route, input);
        }

        protected Models.Shared.StatusModel Delete(string route, string accept, byte[] credentials)
        {
            return CallApi<Models.Shared.StatusModel>(route.Trim(), null);
        }

        private HttpResponseMessage Send(string route, object input, object[] routeValues)
        {
            var parts = route.Split(new[] { ' ' }, 2);
            var method = parts.Length == 2 ? new HttpMethod(parts[0]) : HttpMethod.Post;
            var path = parts[parts.Length - 1];
            var plain = input is string || input is ValueType;
            if ((routeValues == null || routeValues.Length == 0) && plain)
            {
                routeValues = new[] { input };
            }
            path = string.Format(path, (routeValues ?? new object[0]).Select(v => (object)Uri.EscapeDataString(Convert.ToString(v))).ToArray());
            var request = new HttpRequestMessage(method, path);
            if (method == HttpMethod.Get || method == HttpMethod.Delete)
            {
                if (input != null && !plain)
                {
                    var query = JObject.FromObject(input).Properties().Where(p => p.Value is JValue v && v.Value != null)
                        .Select(p => p.Name + "=" + Uri.EscapeDataString(Convert.ToString(((JValue)p.Value).Value, System.Globalization.CultureInfo.InvariantCulture)));
                    request.RequestUri = new Uri(path + (path.Contains("?") ? "&" : "?") + string.Join("&", query), UriKind.Relative);
                }
            }
            else
            {
                request.Content = new StringContent(plain || input == null ? "{}" : JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json");
            }
            return HttpRequest.SendAsync(request).Result;
        }

        private static T Deserialize<T>(HttpResponseMessage response)
        {
            using (response)
            {
                response.EnsureSuccessStatusCode();
                // A null in the answer (the API's StatusDto Code, for one) leaves the member as it is.
                return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            }
        }
    }
}
