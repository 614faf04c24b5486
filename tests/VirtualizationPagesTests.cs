using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BRARENEX.Common.Constants;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Virtualization;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's MAC address page through MacAddressController and its
    /// MacAddressServiceClient, against an HttpListener answering the API's mac-addresses routes
    /// (in an AppDomain of its own, as WebHostingPagesTests does).
    /// </summary>
    public class VirtualizationPagesTests : IDisposable
    {
        private static readonly AppDomain WebDomain = AppDomain.CreateDomain("web-virtualization", null, new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = typeof(VirtualizationPagesTests).Assembly.Location + ".config"
        });

        private readonly HttpListener _api = new HttpListener();
        private readonly List<string> _posted = new List<string>();
        private readonly MacAddressPage _page = (MacAddressPage)WebDomain.CreateInstanceAndUnwrap(typeof(MacAddressPage).Assembly.FullName, typeof(MacAddressPage).FullName);

        public VirtualizationPagesTests()
        {
            _api.Prefixes.Add(_page.ApiBaseUrl);
            _api.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _api.Close();

        /// <summary>The API's answers: the address list and the add.</summary>
        private void Serve()
        {
            while (_api.IsListening)
            {
                HttpListenerContext context;
                try { context = _api.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var route = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
                string answer = "{}";
                if (route == "GET /virtualization/mac-addresses")
                    answer = "{\"MacAddresses\":[{\"MacAddressId\":4,\"MACAddress\":\"00-15-5D-01-02-03\",\"ServerId\":2}],\"TotalRecords\":1}";
                else if (route == "POST /virtualization/mac-addresses")
                {
                    _posted.Add(body);
                    answer = "{\"MacAddressId\":5}";
                }
                else
                    context.Response.StatusCode = 404;
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>MacAddressController's actions in a signed-in session, made in the web domain.</summary>
        public class MacAddressPage : MarshalByRefObject
        {
            public string ApiBaseUrl => ConfigurationManager.AppSettings["ApiBaseUrl"];

            private static MacAddressController Controller()
            {
                var controller = new MacAddressController();
                controller.ControllerContext = new ControllerContext(new Page(), new RouteData(), controller);
                return controller;
            }

            public string Listed()
            {
                var model = (MacAddressesModel)Controller().ListMacAddresses(new MacAddressSearchModel { PageSize = 50, CurrentPage = 1 }).Model;
                return string.Join("\n", model.MacAddresses.Select(x => x.MACAddress + " " + x.ServerId));
            }

            /// <summary>Posts the add form; gives the message the page shows next.</summary>
            public string Add(string macAddress)
            {
                var controller = Controller();
                controller.SaveMacAddress(new MacAddressModel { MACAddress = macAddress, ServerId = 2 });
                return ((CustomMessage)controller.TempData[R.Default.CustomMessage]).Message;
            }
        }

        private class Page : HttpContextBase
        {
            private readonly Session _session = new Session();

            public override HttpSessionStateBase Session => _session;

            public override IDictionary Items { get; } = new Hashtable();
        }

        private class Session : HttpSessionStateBase
        {
            private readonly Hashtable _items = new Hashtable { ["UserName"] = "host", ["bearerToken"] = "tok" };

            public override object this[string name] { get => _items[name]; set => _items[name] = value; }

            public override void Remove(string name) => _items.Remove(name);
        }

        [Fact]
        public void The_mac_address_page_lists_the_addresses_and_adds_a_new_one_but_not_one_already_recorded()
        {
            Assert.Equal("00-15-5D-01-02-03 2", _page.Listed());

            Assert.Equal(CoreMessages.SavedSuccessfully, _page.Add("00-15-5D-0A-0B-0C"));
            Assert.Equal("00-15-5D-0A-0B-0C", (string)JObject.Parse(Assert.Single(_posted))["MACAddress"]);

            Assert.Equal(CoreMessages.AlreadyExists, _page.Add("00-15-5d-01-02-03"));
            Assert.Single(_posted);
        }
    }
}
