using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BRARENEX.Web;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Auth;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// Sign-in of the web front end through AuthController and its API client. The API is an
    /// HttpListener on 127.0.0.1 answering POST auth-tokens the way 002's TokenController does (200
    /// and a TokenDto, Success false without a token for wrong credentials): the API in-process
    /// needs the database and is tested on its own (ApiCoreTests).
    /// The web side runs in an AppDomain of its own: once System.Web's HttpRequest has been made in
    /// a process (the API tests do), Mono's configuration is the web one and App.config is gone.
    /// </summary>
    public class WebTests : IDisposable
    {
        private static readonly AppDomain WebDomain = AppDomain.CreateDomain("web", null, new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = typeof(WebTests).Assembly.Location + ".config"
        });

        private readonly HttpListener _api = new HttpListener();

        /// <summary>One browser session of the web front end.</summary>
        private readonly Browser _browser = (Browser)WebDomain.CreateInstanceAndUnwrap(typeof(Browser).Assembly.FullName, typeof(Browser).FullName);

        public WebTests()
        {
            _api.Prefixes.Add(_browser.ApiBaseUrl);
            _api.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _api.Close();

        private void Serve()
        {
            while (_api.IsListening)
            {
                HttpListenerContext context;
                try { context = _api.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                var body = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                var ok = context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/auth-tokens"
                         && (string)body["UserName"] == "admin" && (string)body["Password"] == "secret";
                var answer = Encoding.UTF8.GetBytes(ok
                    ? "{\"Success\":true,\"Code\":\"200\",\"UserName\":\"admin\",\"Token\":\"tok123\",\"OTPVerified\":true}"
                    : "{\"Success\":false,\"Code\":\"401\",\"Token\":null,\"OTPVerified\":false}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Requests of one session as MVC sees them, made in the web domain. System.Web's own
        /// HttpRequest is not used, as making one switches to the web configuration.
        /// </summary>
        public class Browser : MarshalByRefObject
        {
            private readonly Session _session = new Session();

            public Browser()
            {
                if (GlobalFilters.Filters.Count == 0) FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            }

            public string ApiBaseUrl => ConfigurationManager.AppSettings["ApiBaseUrl"];

            /// <summary>Posts the login form to Auth/CheckLogin; gives its JSON answer.</summary>
            public string SignIn(string password)
            {
                var controller = new AuthController();
                controller.ControllerContext = new ControllerContext(new Context(_session), new RouteData(), controller);
                var result = (JsonResult)controller.CheckLogin(new AuthModel { LoginName = "admin", Password = password }, null);
                return JObject.FromObject(result.Data).ToString();
            }

            /// <summary>
            /// Runs Home/Index through MVC's invoker (global and action filters); gives "redirect" or
            /// the view's model type, the user it shows and its layout.
            /// </summary>
            public string StartPage()
            {
                var routeData = new RouteData();
                routeData.Values["controller"] = "Home";
                routeData.Values["action"] = "Index";
                var controller = new HomeController();
                controller.ControllerContext = new ControllerContext(new Context(_session), routeData, controller);
                var invoker = new KeepResultInvoker();
                invoker.InvokeAction(controller.ControllerContext, "Index");
                return invoker.Result is ViewResult view
                    ? $"{view.Model?.GetType().Name} {view.ViewData["UserName"]} {view.MasterName}"
                    : invoker.Result is RedirectToRouteResult redirect ? "redirect " + redirect.RouteName : invoker.Result?.ToString();
            }
        }

        private class KeepResultInvoker : ControllerActionInvoker
        {
            public ActionResult Result;

            protected override void InvokeActionResult(ControllerContext controllerContext, ActionResult actionResult) => Result = actionResult;
        }

        private class Context : HttpContextBase
        {
            private readonly HttpSessionStateBase _session;

            public Context(HttpSessionStateBase session) => _session = session;

            public override HttpSessionStateBase Session => _session;

            public override HttpRequestBase Request => new GetRequest();

            public override IDictionary Items { get; } = new Hashtable();

            public override IPrincipal User { get; set; }
        }

        private class GetRequest : HttpRequestBase
        {
            public override string HttpMethod => "GET";

            public override NameValueCollection Headers { get; } = new NameValueCollection();

            public override string this[string key] => null;

            public override void ValidateInput()
            {
            }
        }

        private class Session : HttpSessionStateBase
        {
            private readonly Hashtable _items = new Hashtable();

            public override object this[string name] { get => _items[name]; set => _items[name] = value; }

            public override void Remove(string name) => _items.Remove(name);

            public override void Clear() => _items.Clear();
        }

        [Fact]
        public void SignInReachesTheStartPage()
        {
            Assert.Equal("redirect Login", _browser.StartPage());

            var answer = JObject.Parse(_browser.SignIn("secret"));

            Assert.True((bool)answer["success"]);
            Assert.Equal("/", (string)answer["redirect"]);
            Assert.Equal("TemplateModel admin ~/Views/Shared/_Layout.cshtml", _browser.StartPage());
        }

        [Fact]
        public void WrongPasswordShowsTheErrorAndLeavesTheUserSignedOut()
        {
            var answer = JObject.Parse(_browser.SignIn("wrong"));

            Assert.False((bool)answer["success"]);
            Assert.Equal(BRARENEX.Common.Constants.Constants.INVALID_EMAIL_OR_PASSWORD, (string)answer["Message"]);
            Assert.Equal("redirect Login", _browser.StartPage());
        }
    }
}
