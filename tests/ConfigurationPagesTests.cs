using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Shared;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's configuration pages through ConfigurationController and its client. The
    /// API answers panel-conf/password-complexity the way 002 does (GET the section, PUT its values;
    /// WebPageHarness).
    /// </summary>
    public class ConfigurationPagesTests : IDisposable
    {
        private readonly Pages _pages = WebPage.Create<Pages>();
        private readonly FakeApi _api;

        public ConfigurationPagesTests()
        {
            _api = new FakeApi(_pages, (route, body) =>
                route == "PUT /panel-conf/password-complexity" ? (200, "")
                : route == "GET /panel-conf/password-complexity" ? (200, "{\"Section\":\"Password Complexity Settings\",\"ConfigurationItems\":[{\"SystemName\":\"MinPasswordLength\",\"Value\":\"9\"}],\"Success\":true}")
                : (404, "{\"Message\":\"not found\"}"));
        }

        public void Dispose() => _api.Dispose();

        /// <summary>The pages' actions, called in the web domain.</summary>
        public class Pages : WebPage
        {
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
            Assert.Contains("\"SystemName\":\"MinPasswordLength\",\"Value\":\"12\"", Assert.Single(_api.Bodies("PUT")));
            Assert.Equal("nothing", _pages.SavePasswordComplexity(null));
        }
    }
}
