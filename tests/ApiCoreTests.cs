/*
 * Drives the API's sign-in, authentication and rights checks through the shared in-memory server
 * of ApiStartTests. SignIn posts credentials to auth-tokens and returns the parsed body, Get sends
 * a request with a Basic header built from a user name and that token, and NewUser stores an
 * active user for tests that need their own role or two-factor setting. An authenticated call
 * therefore always signs in first and then passes the returned Token to Get. Rows added here stay
 * in the database that the other test classes also use.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Newtonsoft.Json.Linq;
using OtpNet;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Sign-in, authentication and rights through the API's own pipeline (see ApiStartTests).</summary>
    public class ApiCoreTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the schema check runs before every test,
        /// ahead of any sign-in or added row.
        /// </summary>
        public ApiCoreTests()
        {
            DatabaseSchema.EnsureCreated();
        }

        internal static JObject SignIn(string userName, string password)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, "auth-tokens")
            {
                Content = new StringContent("{\"UserName\":\"" + userName + "\",\"Password\":\"" + password + "\"}", Encoding.UTF8, "application/json")
            };
            var response = ApiStartTests.Send(request);
            // Asserts 200 even for a wrong password, so callers must read Success, Code and Token
            // from the body to tell a refusal apart.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        internal static HttpResponseMessage Get(string url, string userName, string token)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            if (userName != null)
            {
                // The value is Base64 of "name:token"; for example, "host" with token "abc" gives
                // "Basic aG9zdDphYmM=". A null name sets no header at all, which the
                // missing-header test relies on.
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + token)));
            }
            return ApiStartTests.Send(request);
        }

        private static User NewUser(int roleId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A Guid in the name keeps each created user distinct in the shared database.
                // "secret" is the password callers later pass to SignIn, and the returned entity
                // supplies UserName and Id.
                var user = new UnitOfWork().Repository<User>().Add(new User
                {
                    UserName = "api-" + Guid.NewGuid().ToString("N"), Password = "secret", RoleId = roleId, IsActive = true, CreatedDate = DateTime.Now
                });
                scope.Complete();
                return user;
            }
        }

        [Fact]
        public void The_host_signs_in_and_calls_a_protected_route_with_the_token()
        {
            var token = SignIn("host", "host-password");
            Assert.True((bool)token["Success"]);
            Assert.True((bool)token["OTPVerified"]);

            // The same token serves as the Basic password and as the query value, and the reply
            // must name the signed-in caller.
            var response = Get("auth-tokens?token=" + token["Token"], "host", (string)token["Token"]);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var details = JObject.Parse(response.Content.ReadAsStringAsync().Result);
            Assert.Equal("host", (string)details["UserName"]);
        }

        [Fact]
        public void The_envelope_formatter_wraps_a_result_as_OK_and_writes_an_error_bare()
        {
            var formatter = new BRARENEX.Workflow.Apis.Helper.MediaFormatters.CustomJsonFormatter();
            // Serializes any value through the formatter as the API would, then parses the written
            // JSON so that the envelope fields can be checked.
            Func<object, JObject> write = value => JObject.Parse(new ObjectContent(value.GetType(), value, formatter).ReadAsStringAsync().Result);

            var result = write(new JObject { ["Id"] = 5 });
            Assert.Equal(200, (int)result["StatusCode"]);
            Assert.Equal(5, (int)result["Data"]["Id"]);
            var error = write(new System.Web.Http.HttpError("mailbox not found"));
            // An HttpError gets no StatusCode envelope; its Message stays at the top level.
            Assert.Null(error["StatusCode"]);
            Assert.Equal("mailbox not found", (string)error["Message"]);
        }

        [Fact]
        public void A_wrong_password_gets_no_token()
        {
            // The controller answers 200 whatever; the body says why there is no token.
            var token = SignIn("host", "wrong-password");

            Assert.False((bool)token["Success"]);
            Assert.Equal("401", (string)token["Code"]);
            Assert.Null((string)token["Token"]);
        }

        [Fact]
        public void A_request_without_the_Authorization_header_is_refused_as_invalid()
        {
            var response = Get("auth-tokens/last-login?token=x", null, null);

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Contains("no Basic Authorization header", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void A_token_of_another_user_is_refused_as_a_wrong_signature()
        {
            var token = SignIn("host", "host-password");

            // The host's valid token is sent under another user name, and the API answers 404, not
            // 401.
            var response = Get("auth-tokens?token=x", "somebody-else", (string)token["Token"]);

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Contains("signature is incorrect", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void A_user_whose_role_has_no_grant_on_the_resource_is_refused()
        {
            var user = NewUser(roleId: 7);
            using (var scope = new UnitOfWorkScope())
            {
                var categories = new UnitOfWork().Repository<PermissionCategory>();
                // The check before adding keeps a single Token category when tests share the
                // database. No grant for role 7 is added here.
                if (!categories.Any(c => c.Name == "Token"))
                {
                    categories.Add(new PermissionCategory { Name = "Token" });
                }
                scope.Complete();
            }
            var token = SignIn(user.UserName, "secret");

            var response = Get("auth-tokens?token=" + token["Token"], user.UserName, (string)token["Token"]);

            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            Assert.Contains("permission denied", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void A_two_factor_token_serves_only_after_its_OTP_is_validated()
        {
            var user = NewUser(roleId: 7);
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<TwoFASetting>().Add(new TwoFASetting { UserId = user.Id, AuthKey = "app-key-" + user.Id, IsAppEnabled = true, IsEnabled = true });
                scope.Complete();
            }
            var token = SignIn(user.UserName, "secret");
            var authToken = (string)token["Token"];
            Assert.False((bool)token["OTPVerified"]);
            // Until its OTP is validated, the token is refused with the same 404 as a wrong
            // signature.
            Assert.Equal(HttpStatusCode.NotFound, Get("auth-tokens?token=x", user.UserName, authToken).StatusCode);

            // Validation is a PUT with the token and the code in the query and no Authorization
            // header; the all-zero code is expected to fail.
            var wrong = ApiStartTests.Send(new HttpRequestMessage(HttpMethod.Put, "auth-tokens?authToken=" + authToken + "&otp=000000"));
            Assert.False((bool)JObject.Parse(wrong.Content.ReadAsStringAsync().Result)["OTPVerified"]);
            // OtpNet computes the current time-based code from the UTF-8 bytes of the AuthKey
            // stored above.
            var otp = new Totp(Encoding.UTF8.GetBytes("app-key-" + user.Id)).ComputeTotp();
            var right = ApiStartTests.Send(new HttpRequestMessage(HttpMethod.Put, "auth-tokens?authToken=" + authToken + "&otp=" + otp));

            Assert.True((bool)JObject.Parse(right.Content.ReadAsStringAsync().Result)["OTPVerified"]);
            // Only a non-404 status is checked, because this role still has no grant on the route.
            Assert.NotEqual(HttpStatusCode.NotFound, Get("auth-tokens?token=x", user.UserName, authToken).StatusCode);
        }
    }
}
