using System;
using System.Net.Http;
using System.Text;
using System.Web;
using BRARENEX.Web.Models.Auth;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Sign-in through the API's auth-tokens routes: POST issues a token for the credentials, GET
    /// reads a token, PUT checks the one-time code, PUT resend-otp sends a new code, DELETE revokes.
    /// Every answer comes back as a TokenModel whose IsSuccessful says whether the API accepted it.
    /// </summary>
    public class AuthServiceClient : ServiceClientBase
    {
        private const string AuthTokens = "auth-tokens";

        /// <summary>
        /// With sso the token the session already holds is checked; otherwise a token is asked
        /// for the credentials (the login name is emailOrZalvarix when given).
        /// </summary>
        public TokenModel Login(string bearerToken, AuthModel model = null, bool sso = false, string emailOrZalvarix = null)
        {
            if (sso)
            {
                return string.IsNullOrEmpty(bearerToken)
                    ? new TokenModel()
                    : Send(HttpMethod.Get, AuthTokens + "?token=" + Uri.EscapeDataString(bearerToken), null);
            }
            return Send(HttpMethod.Post, AuthTokens, new
            {
                UserName = emailOrZalvarix ?? model.LoginName,
                model.Password,
                ipAddress = HttpContext.Current?.Request.UserHostAddress
            });
        }

        /// <summary>
        /// Asks the API to send the user the link that resets the password.
        /// </summary>
        public TokenModel SendResetPasswordVerificationLink(string userName)
        {
            return Send(HttpMethod.Get, "panel-users/passwords/" + Uri.EscapeDataString(userName ?? "") + "/request", null);
        }

        public TokenModel SendAuthOTP(string bearerToken)
        {
            return Send(HttpMethod.Put, AuthTokens + "/resend-otp?authToken=" + Uri.EscapeDataString(bearerToken ?? ""), null);
        }

        /// <summary>
        /// Succeeds when the API reports the code verified.
        /// </summary>
        public TokenModel VerifySentOTP(string bearerToken, string otp)
        {
            var result = Send(HttpMethod.Put, AuthTokens + "?authToken=" + Uri.EscapeDataString(bearerToken ?? "") + "&otp=" + Uri.EscapeDataString(otp ?? ""), null);
            result.IsSuccessful &= result.OTPVerified;
            return result;
        }

        public TokenModel LogOut(string bearerToken)
        {
            return Send(HttpMethod.Delete, AuthTokens + "?token=" + Uri.EscapeDataString(bearerToken ?? ""), null);
        }

        /// <summary>
        /// A 2xx answer with a body that is not null and whose Success is not false succeeds (the
        /// API answers a refused sign-in with 200, Success false and the status in Code). The
        /// token is read from Token; OTPVerified false means the one-time code is still due.
        /// </summary>
        private TokenModel Send(HttpMethod method, string route, object body)
        {
            var request = new HttpRequestMessage(method, route);
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            using (var response = HttpRequest.SendAsync(request).Result)
            {
                JToken json;
                try
                {
                    json = JToken.Parse(response.Content.ReadAsStringAsync().Result);
                }
                catch (JsonReaderException)
                {
                    json = null;
                }
                var item = json as JObject;
                return new TokenModel
                {
                    IsSuccessful = response.IsSuccessStatusCode && json != null && json.Type != JTokenType.Null
                                   && (item?["Success"]?.Type != JTokenType.Boolean || (bool)item["Success"]),
                    Code = int.TryParse((string)item?["Code"], out var code) ? code : (int)response.StatusCode,
                    Message = json?.Type == JTokenType.String ? (string)json : (string)item?["Message"],
                    AuthToken = (string)item?["Token"],
                    UserId = item?["UserId"]?.Type == JTokenType.Integer ? (int)item["UserId"] : 0,
                    OTPVerified = item?["OTPVerified"]?.Type != JTokenType.Boolean || (bool)item["OTPVerified"]
                };
            }
        }
    }
}
