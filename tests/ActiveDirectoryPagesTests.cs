using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.ActiveDirectory;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's Active Directory contacts pages through ActiveDirectoryContactsController
    /// and its ActiveDirectoryContactsServiceClient, against an HttpListener answering the API's
    /// active-directory/contacts routes (in an AppDomain of its own, as WebHostingPagesTests).
    /// </summary>
    public class ActiveDirectoryPagesTests : IDisposable
    {
        private static readonly AppDomain WebDomain = AppDomain.CreateDomain("web-active-directory", null, new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = typeof(ActiveDirectoryPagesTests).Assembly.Location + ".config"
        });

        private readonly HttpListener _api = new HttpListener();
        private readonly List<string> _requests = new List<string>();
        private readonly ContactsPage _page = (ContactsPage)WebDomain.CreateInstanceAndUnwrap(typeof(ContactsPage).Assembly.FullName, typeof(ContactsPage).FullName);

        public ActiveDirectoryPagesTests()
        {
            _api.Prefixes.Add(_page.ApiBaseUrl);
            _api.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _api.Close();

        /// <summary>The API's answers: an organization's contacts, and contact creation (409 for an address in use).</summary>
        private void Serve()
        {
            while (_api.IsListening)
            {
                HttpListenerContext context;
                try { context = _api.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var path = context.Request.Url.AbsolutePath;
                _requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + body);
                string answer;
                if (context.Request.HttpMethod == "GET" && path == "/active-directory/contacts")
                    answer = "{\"Items\":[{\"ActiveDirectoryObjectId\":4,\"OrganizationId\":9,\"DisplayName\":\"Partner\",\"Email\":\"partner@elsewhere.example\",\"DistinguishedName\":\"CN=partner,OU=Contacts,OU=acme\"}],\"TotalCount\":1}";
                else if (context.Request.HttpMethod == "POST" && path == "/active-directory/contacts")
                {
                    var taken = (string)JObject.Parse(body)["Email"] == "taken@elsewhere.example";
                    context.Response.StatusCode = taken ? 409 : 201;
                    answer = taken ? "{\"Code\":\"409\",\"Success\":false,\"Message\":\"Mail Contact taken@elsewhere.example already exists\"}" : "{\"ActiveDirectoryObjectId\":5,\"Success\":true,\"Message\":\"Mail Contact New added to Contacts\"}";
                }
                else
                {
                    context.Response.StatusCode = 404;
                    answer = "{}";
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>ActiveDirectoryContactsController's actions in a signed-in session, made in the web domain.</summary>
        public class ContactsPage : MarshalByRefObject
        {
            private readonly Hashtable _session = new Hashtable { ["UserName"] = "host", ["bearerToken"] = "tok" };

            public string ApiBaseUrl => ConfigurationManager.AppSettings["ApiBaseUrl"];

            private ActiveDirectoryContactsController Controller(Page page)
            {
                var controller = new ActiveDirectoryContactsController();
                controller.ControllerContext = new ControllerContext(page, new RouteData(), controller);
                return controller;
            }

            /// <summary>The contacts the list partial shows, as "name address" lines.</summary>
            public string ListedContacts(int organizationId)
            {
                var result = Controller(new Page(_session)).ListActiveDirectoryContacts(new ActiveDirectoryObjectSearchModel { OrganizationId = organizationId });
                var lines = new List<string>();
                foreach (var contact in ((ActiveDirectoryContactListModel)result.Model).Items) lines.Add(contact.DisplayName + " " + contact.Email);
                return string.Join("\n", lines);
            }

            /// <summary>Posts the add form; gives the status the page sets and where it goes (or the error it shows).</summary>
            public string AddContact(string name, string email)
            {
                var page = new Page(_session);
                var controller = Controller(page);
                var result = controller.AddActiveDirectoryContact(new ActiveDirectoryContactModel { OrganizationId = 9, DisplayName = name, Email = email });
                return page.Answer.StatusCode + " " + (result is RedirectToRouteResult redirect
                    ? redirect.RouteValues["action"] + " " + redirect.RouteValues["organizationId"]
                    : (string)controller.ViewBag.Error);
            }
        }

        private class Page : HttpContextBase
        {
            private readonly SessionItems _session;

            public Page(Hashtable session) => _session = new SessionItems(session);

            public readonly PageResponse Answer = new PageResponse();

            public override HttpSessionStateBase Session => _session;

            public override HttpResponseBase Response => Answer;

            public override IDictionary Items { get; } = new Hashtable();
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

        [Fact]
        public void The_contacts_page_lists_an_organizations_contacts_and_its_add_form_creates_one_through_the_api()
        {
            Assert.Equal("Partner partner@elsewhere.example", _page.ListedContacts(9));
            Assert.Contains("GET /active-directory/contacts?OrganizationId=9&PageNumber=1&PageSize=50 ", _requests);

            Assert.Equal("200 Index 9", _page.AddContact("New", "new@elsewhere.example"));
            var posted = JObject.Parse(_requests[1].Substring(_requests[1].IndexOf('{')));
            Assert.Equal("New", (string)posted["DisplayName"]);
            Assert.Equal(9, (int)posted["OrganizationId"]);

            Assert.Equal("400 Mail Contact taken@elsewhere.example already exists", _page.AddContact("Taken", "taken@elsewhere.example"));
        }
    }
}
