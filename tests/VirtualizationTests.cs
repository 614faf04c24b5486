using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.DAL.Core;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Virtualization and public cloud: the API's pools and templates as the program joins them.</summary>
    public class VirtualizationTests
    {
        private static HttpResponseMessage Send(HttpMethod method, string url, string json = null) => ServersAreaTests.Send(method, url, json);

        private static JToken Body(HttpResponseMessage response) => ServersAreaTests.Body(response);

        [Fact]
        public void A_mac_address_is_added_listed_and_deleted_and_one_without_an_address_refused()
        {
            DatabaseSchema.EnsureCreated();
            var serverId = new Random().Next(100000, 900000);
            var added = Send(HttpMethod.Post, "virtualization/mac-addresses", "{\"MACAddress\":\"00-15-5D-01-02-03\",\"ServerId\":" + serverId + "}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var id = (int)Body(added)["MacAddressId"];

            var list = Body(Send(HttpMethod.Get, "virtualization/mac-addresses?ServerId=" + serverId))["MacAddresses"];
            Assert.Equal("00-15-5D-01-02-03", (string)list.Single()["MACAddress"]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "virtualization/mac-addresses/" + id).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "virtualization/mac-addresses/" + id).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "virtualization/mac-addresses", "{\"ServerId\":" + serverId + "}").StatusCode);
        }

        [Fact]
        public void An_os_template_is_added_updated_read_and_deleted()
        {
            DatabaseSchema.EnsureCreated();
            var name = "tpl-" + Guid.NewGuid().ToString("N");
            var added = Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"" + name + "\",\"OsTemplateName\":\"win2019\",\"ServerRoleId\":7}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var id = (int)Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=7"))["VmOsTemplates"].Single(x => (string)x["DisplayName"] == name)["OsTemplateId"];

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "virtualization/os-templates/" + id, "{\"DisplayName\":\"" + name + "\",\"OsTemplateName\":\"win2022\",\"ServerRoleId\":7}").StatusCode);
            Assert.Equal("win2022", (string)Body(Send(HttpMethod.Get, "virtualization/os-templates/" + id))["OsTemplateName"]);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "virtualization/os-templates/" + id).StatusCode);
            Assert.DoesNotContain(Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=7"))["VmOsTemplates"], x => (int)x["OsTemplateId"] == id);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "virtualization/os-templates", "{\"OsTemplateName\":\"win2019\"}").StatusCode);
        }

        [Theory]
        [InlineData("amazon/os-templates")]
        [InlineData("msazure/os-templates")]
        public void A_cloud_os_template_is_added_listed_under_its_cloud_only_and_deleted(string route)
        {
            DatabaseSchema.EnsureCreated();
            var name = "cloud-" + Guid.NewGuid().ToString("N");
            var added = Send(HttpMethod.Post, route, "{\"DisplayName\":\"" + name + "\",\"CloudOsTemplateName\":\"ami-0abc\",\"OsType\":\"Linux\"}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var id = (int)Body(Send(HttpMethod.Get, route))["CloudOsTemplates"].Single(x => (string)x["DisplayName"] == name)["CloudOsTemplateId"];
            var other = route.StartsWith("amazon") ? "msazure/os-templates" : "amazon/os-templates";
            Assert.DoesNotContain(Body(Send(HttpMethod.Get, other))["CloudOsTemplates"], x => (int)x["CloudOsTemplateId"] == id);

            Assert.Equal("ami-0abc", (string)Body(Send(HttpMethod.Get, route + "/" + id))["CloudOsTemplateName"]);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, route + "/" + id).StatusCode);
            Assert.DoesNotContain(Body(Send(HttpMethod.Get, route))["CloudOsTemplates"], x => (int)x["CloudOsTemplateId"] == id);
        }

        [Fact]
        public void A_vlan_is_added_read_and_deleted_and_a_second_of_the_same_name_refused()
        {
            DatabaseSchema.EnsureCreated();
            var name = "vlan-" + Guid.NewGuid().ToString("N");
            var added = Send(HttpMethod.Post, "virtualization/vlans", "{\"VLANName\":\"" + name + "\",\"VLANRange\":\"100-110\"}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var listed = Send(HttpMethod.Get, "virtualization/vlans?Page=1");
            Assert.True(listed.StatusCode == HttpStatusCode.OK, listed.Content.ReadAsStringAsync().Result);
            var id = (int)Body(listed)["Value"].Single(x => (string)x["VLANName"] == name)["VLANId"];
            Assert.Equal("100-110", (string)Body(Send(HttpMethod.Get, "virtualization/vlans/" + id))["Value"]["VLANRange"]);

            var again = Send(HttpMethod.Post, "virtualization/vlans", "{\"VLANName\":\"" + name + "\"}");
            Assert.Equal(HttpStatusCode.BadRequest, again.StatusCode);
            Assert.Contains("already exists", again.Content.ReadAsStringAsync().Result);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "virtualization/vlans/" + id).StatusCode);
            Assert.DoesNotContain(Body(Send(HttpMethod.Get, "virtualization/vlans?Page=1"))["Value"], x => (int)x["VLANId"] == id);
        }
    }
}
