using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace BRARENEX.Tests
{
    /// <summary>
    /// What the web-page tests share. A test's page class derives from <see cref="WebPage"/> and is made by
    /// <see cref="WebPage.Create{T}"/> in an AppDomain of its own (see WebTests: once System.Web's
    /// HttpRequest has been made in a process, App.config is gone); there its controllers run in a
    /// signed-in session (<see cref="WebPage.SignedIn{T}"/>). The API is a <see cref="FakeApi"/> on the
    /// web's ApiBaseUrl.
    /// </summary>
    public abstract class WebPage : MarshalByRefObject
    {
        private static readonly Dictionary<Type, AppDomain> Domains = new Dictionary<Type, AppDomain>();

        public static T Create<T>() where T : WebPage
        {
            AppDomain domain;
            lock (Domains)
                if (!Domains.TryGetValue(typeof(T), out domain))
                    Domains[typeof(T)] = domain = AppDomain.CreateDomain(typeof(T).Name, null, new AppDomainSetup
                    {
                        ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                        ConfigurationFile = typeof(WebPage).Assembly.Location + ".config"
                    });
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        public string ApiBaseUrl => ConfigurationManager.AppSettings["ApiBaseUrl"];

        /// <summary>The session the page's controllers share: signed in as host.</summary>
        protected Hashtable Session { get; } = new Hashtable { ["UserName"] = "host", ["bearerToken"] = "tok" };

        /// <summary>Gives the controller this page's session; <paramref name="ajax"/> marks its requests as XMLHttpRequest.</summary>
        protected TController SignedIn<TController>(TController controller, bool ajax = false) where TController : ControllerBase
        {
            controller.ControllerContext = new ControllerContext(new Context(Session, ajax), new RouteData(), controller);
            return controller;
        }

        private class Context : HttpContextBase
        {
            private readonly SessionItems _session;

            public Context(Hashtable session, bool ajax)
            {
                _session = new SessionItems(session);
                if (ajax) Request.Headers["X-Requested-With"] = "XMLHttpRequest";
            }

            public override HttpSessionStateBase Session => _session;

            public override HttpRequestBase Request { get; } = new PageRequest();

            public override HttpResponseBase Response { get; } = new PageResponse();

            public override IDictionary Items { get; } = new Hashtable();

            public override System.Security.Principal.IPrincipal User { get; set; } = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("host"), new string[0]);
        }

        private class PageRequest : HttpRequestBase
        {
            public override NameValueCollection Headers { get; } = new NameValueCollection();

            public override string this[string key] => Headers[key];

            public override Uri Url { get; } = new Uri("http://127.0.0.1:8080/");

            public override NameValueCollection Params { get; } = new NameValueCollection();

            public override NameValueCollection QueryString { get; } = new NameValueCollection();
        }

        private class PageResponse : HttpResponseBase
        {
            public override int StatusCode { get; set; } = 200;
        }

        private class SessionItems : HttpSessionStateBase
        {
            private readonly Hashtable _items;

            public SessionItems(Hashtable items) => _items = items;

            public override object this[string name] { get => _items[name]; set => _items[name] = value; }

            public override void Remove(string name) => _items.Remove(name);
        }
    }

    /// <summary>
    /// The API as an HttpListener on the web's ApiBaseUrl. Each request is answered with the status and
    /// JSON that the test's function gives for its route ("METHOD /path") and body, null for 404, and is
    /// kept in <see cref="Requests"/> as "METHOD /path?query body".
    /// </summary>
    public sealed class FakeApi : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string, (int Status, string Json)?> _answer;

        public List<string> Requests { get; } = new List<string>();

        /// <summary>The bodies of the requests made with <paramref name="method"/>, in order.</summary>
        public List<string> Bodies(string method)
        {
            lock (Requests) return Requests.FindAll(x => x.StartsWith(method + " ")).ConvertAll(x => x.Split(new[] { ' ' }, 3)[2]);
        }

        public FakeApi(WebPage page, Func<string, string, (int Status, string Json)?> answer)
            : this(page, (request, body) => answer(request.HttpMethod + " " + request.Url.AbsolutePath, body))
        {
        }

        private FakeApi(WebPage page, Func<HttpListenerRequest, string, (int Status, string Json)?> answer)
        {
            _answer = answer;
            _listener.Prefixes.Add(page.ApiBaseUrl);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The API itself, in this process (ApiStartTests.Send), each request made as host with the token.</summary>
        public static FakeApi InProcess(WebPage page, string token) => new FakeApi(page, (request, body) =>
        {
            var message = new HttpRequestMessage(new HttpMethod(request.HttpMethod), request.Url.PathAndQuery.TrimStart('/'));
            message.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + token)));
            if (body.Length > 0)
                message.Content = new StringContent(body, Encoding.UTF8, "application/json");
            var answer = ApiStartTests.Send(message);
            return ((int)answer.StatusCode, answer.Content?.ReadAsStringAsync().Result ?? "");
        });

        public void Dispose() => _listener.Close();

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                lock (Requests) Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + body);
                var answer = _answer(context.Request, body) ?? (404, "{}");
                var bytes = Encoding.UTF8.GetBytes(answer.Json);
                context.Response.StatusCode = answer.Status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
