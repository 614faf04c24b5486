using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Transactions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>IaaS: a cloud's metadata and the Amazon buckets' configurations and billing, as the API joins them.</summary>
    public class IaasTests : IClassFixture<ConfiguredAgentsFixture>
    {
        private static HttpResponseMessage Send(HttpMethod method, string url, string json = null) => ServersAreaTests.Send(method, url, json);

        private static JToken Body(HttpResponseMessage response) => ServersAreaTests.Body(response);

        /// <summary>An instance the account runs on the cloud (the agents' stand-in).</summary>
        private static string Launch(string account, string region)
        {
            using (var cloud = new EndpointsTransaction().GetCloudVirtualizationEndpoint())
                return cloud.AddVirtualMachine(new AzureSettingsPDto { ClientId = account, ClientSecret = "s", Region = region }, new AzureAddVmPDto { OsTemplateName = "ami-iaas", InstanceSize = "t3.nano" }).VirtualMachineGuid;
        }

        [Fact]
        public void The_metadata_answers_what_the_account_runs_and_an_account_without_its_secret_is_refused()
        {
            DatabaseSchema.EnsureCreated();
            var account = "AKIA" + Guid.NewGuid().ToString("N");
            Launch(account, "ap-iaas-1");
            var meta = Send(HttpMethod.Post, "iaas/virtualization/Amazon/meta-data", "{\"AccessKeyId\":\"" + account + "\",\"SecretAccessKey\":\"s\",\"Region\":\"ap-iaas-1\"}");
            Assert.True(meta.StatusCode == HttpStatusCode.OK, meta.Content.ReadAsStringAsync().Result);
            Assert.Contains("ap-iaas-1", Body(meta)["Regions"].Values<string>());
            Assert.Equal("ap-iaas-1", (string)Body(meta)["Region"]);
            var template = Body(Send(HttpMethod.Post, "iaas/virtualization/Amazon/ostemp-meta-data", "{\"AccessKeyId\":\"" + account + "\",\"SecretAccessKey\":\"s\",\"OsTemplateName\":\"ami-iaas\"}"));
            Assert.Equal("t3.nano", (string)template["OsTemplates"].Single()["InstanceSizes"].Single());
            Assert.Equal(HttpStatusCode.InternalServerError, Send(HttpMethod.Post, "iaas/virtualization/Amazon/meta-data", "{\"AccessKeyId\":\"" + account + "\"}").StatusCode);
        }

        [Fact]
        public void A_bucket_configuration_is_added_listed_changed_billed_and_deleted_and_one_without_a_name_refused()
        {
            DatabaseSchema.EnsureCreated();
            var account = "AKIA" + Guid.NewGuid().ToString("N");
            var bucket = "bucket-" + Guid.NewGuid().ToString("N");
            var instance = Launch(account, "eu-iaas-1");
            const string configs = "iaas/amazon/bucket-config";
            var added = Send(HttpMethod.Post, configs, "{\"BucketName\":\"" + bucket + "\",\"AccessKeyId\":\"" + account + "\",\"SecretAccessKey\":\"s\",\"Region\":\"eu-iaas-1\"}");
            Assert.Equal(HttpStatusCode.OK, added.StatusCode);
            var listed = Body(Send(HttpMethod.Get, configs + "?BucketName=" + bucket))["Items"].Single();
            var id = (int)listed["BacketId"];
            Assert.Null((string)listed["SecretAccessKey"]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, configs + "/" + id, "{\"BucketName\":\"" + bucket + "\",\"AccessKeyId\":\"" + account + "\",\"Region\":\"us-iaas-1\"}").StatusCode);
            Assert.Equal("us-iaas-1", (string)Body(Send(HttpMethod.Get, configs + "/" + id))["Region"]);
            var billed = Body(Send(HttpMethod.Get, "iaas/amazon/bucket-billing?BacketId=" + id))["Items"].Single();
            Assert.Equal(bucket, (string)billed["BucketName"]);
            Assert.Equal(instance, (string)billed["ResourceIds"].Single());

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, configs + "/" + id).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, configs + "/" + id).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, configs, "{\"BucketName\":\"\",\"AccessKeyId\":\"" + account + "\"}").StatusCode);
        }
    }
}
