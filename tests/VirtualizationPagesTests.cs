using System;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.CloudVirtualization;
using BRARENEX.Web.Models.Virtualization;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's MAC address page through MacAddressController and its
    /// MacAddressServiceClient, against the API's mac-addresses routes (WebPageHarness).
    /// </summary>
    public class VirtualizationPagesTests : IDisposable
    {
        private readonly MacAddressPage _page = WebPage.Create<MacAddressPage>();
        private readonly AzureOsTemplatesPage _azurePage = WebPage.Create<AzureOsTemplatesPage>();
        private readonly VmPage _vmPage = WebPage.Create<VmPage>();
        private readonly FakeApi _api;

        public VirtualizationPagesTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /virtualization/mac-addresses" ? (200, "{\"MacAddresses\":[{\"MacAddressId\":4,\"MACAddress\":\"00-15-5D-01-02-03\",\"ServerId\":2}],\"TotalRecords\":1}")
                : route == "POST /virtualization/mac-addresses" ? (200, "{\"MacAddressId\":5}")
                : route == "GET /msazure/os-templates" ? (200, "{\"CloudOsTemplates\":[{\"CloudOsTemplateId\":3,\"DisplayName\":\"Ubuntu 22.04\",\"CloudOsTemplateName\":\"Canonical:ubuntu\"}],\"TotalRecords\":1}")
                : route == "POST /msazure/os-templates" ? (200, "\"Success\"")
                : route == "GET /msazure/os-templates/3" ? (200, "{\"CloudOsTemplateId\":3,\"DisplayName\":\"Ubuntu 22.04\",\"CloudOsTemplateName\":\"Canonical:ubuntu\"}")
                : route == "PUT /msazure/os-templates/3" ? (200, "\"Success\"")
                : route == "GET /virtualization/os-templates" ? (200, "{\"VmOsTemplates\":[{\"OsTemplateId\":7,\"DisplayName\":\"Server 2019\",\"OsType\":\"Windows\"}]}")
                : route == "GET /virtualization/virtual-machines" ? (200, "{\"VirtualMachines\":[{\"VirtualMachineId\":9,\"DisplayName\":\"web01\",\"OsTemplate\":\"Server 2019\",\"Cores\":2}],\"TotalRecords\":1}")
                : route == "POST /virtualization/virtual-machines" ? (JObject.Parse(body)["OsTemplateId"].ToObject<int>() == 7 ? 200 : 400, "{\"VirtualMachineId\":10,\"Message\":\"The OS template is not one of the server role's\"}")
                : route == "PUT /virtualization/virtual-machines/9/fetchpassword" ? (200, "{\"Password\":\"Secret-9\"}")
                : ((int, string)?)null);
        }

        public void Dispose() => _api.Dispose();

        /// <summary>MacAddressController's actions in a signed-in session, made in the web domain.</summary>
        public class MacAddressPage : WebPage
        {
            public string Listed()
            {
                var model = (MacAddressesModel)SignedIn(new MacAddressController()).ListMacAddresses(new MacAddressSearchModel { PageSize = 50, CurrentPage = 1 }).Model;
                return string.Join("\n", model.MacAddresses.Select(x => x.MACAddress + " " + x.ServerId));
            }

            /// <summary>Posts the add form; gives the message the page shows next.</summary>
            public string Add(string macAddress)
            {
                var controller = SignedIn(new MacAddressController());
                controller.SaveMacAddress(new MacAddressModel { MACAddress = macAddress, ServerId = 2 });
                return ((CustomMessage)controller.TempData[R.Default.CustomMessage]).Message;
            }
        }

        [Fact]
        public void The_mac_address_page_lists_the_addresses_and_adds_a_new_one_but_not_one_already_recorded()
        {
            Assert.Equal("00-15-5D-01-02-03 2", _page.Listed());

            Assert.Equal(CoreMessages.SavedSuccessfully, _page.Add("00-15-5D-0A-0B-0C"));
            Assert.Equal("00-15-5D-0A-0B-0C", (string)JObject.Parse(Assert.Single(_api.Bodies("POST")))["MACAddress"]);

            Assert.Equal(CoreMessages.AlreadyExists, _page.Add("00-15-5d-01-02-03"));
            Assert.Single(_api.Bodies("POST"));
        }
    
        /// <summary>AzureOsTemplatesController's actions in a signed-in session, made in the web domain.</summary>
        public class AzureOsTemplatesPage : WebPage
        {
            public string Listed()
            {
                var model = (CloudOsTemplatesModel)SignedIn(new AzureOsTemplatesController()).ListOsTemplates(new CloudOsTemplateSearchModel { PageSize = 50, CurrentPage = 1 }).Model;
                return string.Join("\n", model.CloudOsTemplates.Select(x => x.DisplayName + " " + x.CloudOsTemplateName));
            }

            /// <summary>Posts the add form (the edit form, given the template's id); gives the message the page shows next.</summary>
            public string Add(string displayName, string image, int id = 0)
            {
                var controller = SignedIn(new AzureOsTemplatesController());
                controller.AddOsTemplate(new CloudOsTemplateModel { CloudOsTemplateId = id, DisplayName = displayName, CloudOsTemplateName = image, OsType = "Linux" });
                return ((CustomMessage)controller.TempData[R.Default.CustomMessage]).Message;
            }
        }

        [Fact]
        public void The_azure_os_templates_page_lists_the_templates_and_adds_a_new_one_but_not_an_image_already_recorded()
        {
            Assert.Equal("Ubuntu 22.04 Canonical:ubuntu", _azurePage.Listed());

            Assert.Equal(CoreMessages.SavedSuccessfully, _azurePage.Add("Debian 12", "Debian:debian-12"));
            Assert.Equal("Debian:debian-12", (string)JObject.Parse(Assert.Single(_api.Bodies("POST")))["CloudOsTemplateName"]);

            Assert.Equal(CoreMessages.AlreadyExists, _azurePage.Add("Ubuntu again", "Canonical:ubuntu"));
            Assert.Single(_api.Bodies("POST"));
        }

        [Fact]
        public void The_azure_os_templates_edit_form_saves_a_template_under_its_own_image_name()
        {
            Assert.Equal(CoreMessages.SavedSuccessfully, _azurePage.Add("Ubuntu 22.04 LTS", "Canonical:ubuntu", 3));
            Assert.Equal("Ubuntu 22.04 LTS", (string)JObject.Parse(Assert.Single(_api.Bodies("PUT")))["DisplayName"]);
        }

        /// <summary>VmController's actions in a signed-in session, made in the web domain.</summary>
        public class VmPage : WebPage
        {
            public string Listed()
            {
                var model = (VmListModel)SignedIn(new VmController()).ListVms(new VmSearchModel { PageSize = 50, CurrentPage = 1 }).Model;
                return string.Join("\n", model.Items.Select(x => x.DisplayName + " " + x.OperatingSystem + " " + x.ProcessorCount));
            }

            /// <summary>Posts the add form; gives the result the page is answered.</summary>
            public string Add(int osTemplateId)
            {
                var result = (System.Web.Mvc.JsonResult)SignedIn(new VmController()).CreateVm(new VmModel { DisplayName = "web02", ServerRoleId = 3, OsTemplateId = osTemplateId, ProcessorCount = 2, RamSize = 2048, Hdd = 40, AdminPassword = " pw " });
                return (string)JObject.FromObject(result.Data)["Result"];
            }

            /// <summary>Uploads the machine's key file as a browser sends it (the name without its folder); gives the password the page answers.</summary>
            public string FetchPassword(int machineId, string fileName)
            {
                var result = (System.Web.Mvc.JsonResult)SignedIn(new VmController()).FetchPassword(machineId, new[] { new PostedFile(fileName) });
                return (string)JObject.FromObject(result.Data)["Password"];
            }

            /// <summary>Loads the CPU usage chart of one machine.</summary>
            public void CpuUsageReport(int virtualMachineId) => SignedIn(new VmController()).VmCpuUsageReport(DateTime.Today, virtualMachineId);

            private class PostedFile : System.Web.HttpPostedFileBase
            {
                private readonly string _fileName;

                public PostedFile(string fileName) => _fileName = fileName;

                public override string FileName => _fileName;
            }
        }

        [Fact]
        public void The_virtual_machines_page_lists_the_machines_and_adds_one_but_not_one_of_a_template_the_role_lacks()
        {
            Assert.Equal("web01 Windows 2", _vmPage.Listed());

            Assert.Equal("Success", _vmPage.Add(7));
            var sent = JObject.Parse(Assert.Single(_api.Bodies("POST")));
            Assert.Equal(2048, (int)sent["Ram"]);
            Assert.Equal("pw", (string)sent["OsAdminPassword"]);

            Assert.Equal("ValidationError", _vmPage.Add(8));
        }

        [Fact]
        public void The_password_of_a_machine_is_fetched_with_the_uploaded_key_files_name()
        {
            Assert.Equal("Secret-9", _vmPage.FetchPassword(9, "web01.pem"));
            Assert.Equal("web01", (string)JObject.Parse(Assert.Single(_api.Bodies("PUT")))["PublicKeyUrl"]);
        }

        [Fact]
        public void The_cpu_usage_chart_of_a_machine_asks_for_that_machines_usage()
        {
            _vmPage.CpuUsageReport(9);
            Assert.Contains(_api.Requests, x => x.StartsWith("GET /virtualization/virtual-machines/resource-usage-report?VirtualMachineId=9"));
        }
}
}
