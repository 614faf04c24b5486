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
    }
}
