using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Shared;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's configuration pages through ConfigurationController and its client. The
    /// API is an HttpListener on 127.0.0.1 answering panel-conf/password-complexity the way 002 does
    /// (GET the section, PUT its values); the web side runs in an AppDomain of its own (see WebTests).
    /// </summary>
    public class ConfigurationPagesTests : IDisposable
    {
        private static readonly AppDomain WebDomain = AppDomain.CreateDomain("configuration-web", null, new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = typeof(ConfigurationPagesTests).Assembly.Location + ".config"
        });

        private readonly HttpListener _api = new HttpListener();

        private readonly Pages _pages = (Pages)WebDomain.CreateInstanceAndUnwrap(typeof(Pages).Assembly.FullName, typeof(Pages).FullName);

        private string _saved;

        public ConfigurationPagesTests()
        {
            _api.Prefixes.Add(_pages.ApiBaseUrl);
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
                string body = null;
                if (context.Request.Url.AbsolutePath == "/panel-conf/password-complexity")
                {
                    if (context.Request.HttpMethod == "PUT")
                    {
                        _saved = new StreamReader(context.Request.InputStream).ReadToEnd();
                        body = "";
                    }
                    else
                    {
                        body = "{\"Section\":\"Password Complexity Settings\",\"ConfigurationItems\":[{\"SystemName\":\"MinPasswordLength\",\"Value\":\"9\"}],\"Success\":true}";
                    }
                }
                context.Response.StatusCode = body == null ? 404 : 200;
                var answer = Encoding.UTF8.GetBytes(body ?? "{\"Message\":\"not found\"}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        /// <summary>The pages' actions, called in the web domain.</summary>
        public class Pages : MarshalByRefObject
        {
            public string ApiBaseUrl => ConfigurationManager.AppSettings["ApiBaseUrl"];

            public string PasswordComplexitySection()
            {
                var result = new ConfigurationController().GetAuthSettingSection("PasswordComplexity");
                return result.ViewName + " " + string.Join(",", ((IList<ConfigurationItemInputModel>)result.Model).Select(i => i.Name + "=" + i.Value));
            }

            public string SavePasswordComplexity(Dictionary<string, string> itemValues)
            {
                var result = new ConfigurationController().SavePasswordComplexity(itemValues) as JsonResult;
                return result == null ? "nothing" : result.Data.ToString();
            }
        }

        [Fact]
        public void The_password_complexity_page_lists_the_api_setting_and_its_form_saves()
        {
            Assert.Equal("_PasswordComplexitySettings MinPasswordLength=9", _pages.PasswordComplexitySection());

            Assert.Equal("{ success = True, responseText = The settings were saved. }", _pages.SavePasswordComplexity(new Dictionary<string, string> { { "MinPasswordLength", "12" } }));
            Assert.Contains("\"SystemName\":\"MinPasswordLength\",\"Value\":\"12\"", _saved);
            Assert.Equal("nothing", _pages.SavePasswordComplexity(null));
        }
    }
}
