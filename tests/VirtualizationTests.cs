/*
 * Drives the API's virtualization, public-cloud, IP-pool and NAT routes end to end through the
 * Send and Body helpers, which forward to ServersAreaTests. Every test first calls
 * DatabaseSchema.EnsureCreated. Several tests then seed servers, role settings or users straight
 * through UnitOfWork inside a UnitOfWorkScope that is completed before the first request. Rows are
 * told apart from those of other runs by random server ids, GUID-suffixed names or freshly derived
 * networks. Within a test the calls follow a fixed order, usually create, read back, change,
 * delete and a refused request, because later requests use ids and GUIDs read from earlier
 * responses.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Virtualization and public cloud: the API's pools and templates as the program joins them.</summary>
    public class VirtualizationTests : IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>
        /// Every request in this class goes through ServersAreaTests.Send, so base address and
        /// authentication come from there; json is optional because GET, DELETE and several PUT
        /// actions post no body.
        /// </summary>
        private static HttpResponseMessage Send(HttpMethod method, string url, string json = null) => ServersAreaTests.Send(method, url, json);

        /// <summary>
        /// Parses a response body into a JToken so the tests can index fields by name; it is called
        /// on refused responses too, where only the Code field is read.
        /// </summary>
        private static JToken Body(HttpResponseMessage response) => ServersAreaTests.Body(response);

        [Fact]
        public void A_mac_address_is_added_listed_and_deleted_and_one_without_an_address_refused()
        {
            DatabaseSchema.EnsureCreated();
            // A random server id in 100000..899999 keeps this run's MAC list apart from rows left
            // by earlier runs, so the list read below can be expected to hold exactly one entry.
            var serverId = new Random().Next(100000, 900000);
            // The body carries both MACAddress and ServerId; the refused post at the end of the
            // test differs only by leaving MACAddress out.
            var added = Send(HttpMethod.Post, "virtualization/mac-addresses", "{\"MACAddress\":\"00-15-5D-01-02-03\",\"ServerId\":" + serverId + "}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            // The id comes straight from the add response and is used for the delete and the
            // lookup that must then give NotFound.
            var id = (int)Body(added)["MacAddressId"];

            // Listing is filtered by the random ServerId, which is why Single can assume exactly
            // the address just added.
            var list = Body(Send(HttpMethod.Get, "virtualization/mac-addresses?ServerId=" + serverId))["MacAddresses"];
            Assert.Equal("00-15-5D-01-02-03", (string)list.Single()["MACAddress"]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "virtualization/mac-addresses/" + id).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "virtualization/mac-addresses/" + id).StatusCode);
            // Same server id without MACAddress: the test expects the address to be required.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "virtualization/mac-addresses", "{\"ServerId\":" + serverId + "}").StatusCode);
        }

        [Fact]
        public void An_os_template_is_added_updated_read_and_deleted()
        {
            DatabaseSchema.EnsureCreated();
            // ServerRoleId 7 is shared by every run, so the template is told apart by a
            // GUID-suffixed DisplayName rather than by list position.
            var name = "tpl-" + Guid.NewGuid().ToString("N");
            var added = Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"" + name + "\",\"OsTemplateName\":\"win2019\",\"ServerRoleId\":7}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            // The add response is not read for an id; the id is instead found by listing role 7
            // and picking the one entry with this run's DisplayName.
            var id = (int)Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=7"))["VmOsTemplates"].Single(x => (string)x["DisplayName"] == name)["OsTemplateId"];

            // The update resends all three fields and changes only OsTemplateName, which the
            // following read checks.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "virtualization/os-templates/" + id, "{\"DisplayName\":\"" + name + "\",\"OsTemplateName\":\"win2022\",\"ServerRoleId\":7}").StatusCode);
            Assert.Equal("win2022", (string)Body(Send(HttpMethod.Get, "virtualization/os-templates/" + id))["OsTemplateName"]);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "virtualization/os-templates/" + id).StatusCode);
            // After the delete the id must be gone from the role's list, not merely the row
            // reported NotFound.
            Assert.DoesNotContain(Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=7"))["VmOsTemplates"], x => (int)x["OsTemplateId"] == id);
            // A body with OsTemplateName but no DisplayName or ServerRoleId is expected to be
            // refused.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "virtualization/os-templates", "{\"OsTemplateName\":\"win2019\"}").StatusCode);
        }

        /// <summary>
        /// The same steps run once per cloud route, so Amazon and Azure templates are checked with
        /// one body shape.
        /// </summary>
        [Theory]
        [InlineData("amazon/os-templates")]
        [InlineData("msazure/os-templates")]
        public void A_cloud_os_template_is_added_listed_under_its_cloud_only_and_deleted(string route)
        {
            DatabaseSchema.EnsureCreated();
            var name = "cloud-" + Guid.NewGuid().ToString("N");
            // CloudOsTemplateName is sent identically to both clouds; the test only checks it is
            // stored and echoed back.
            var added = Send(HttpMethod.Post, route, "{\"DisplayName\":\"" + name + "\",\"CloudOsTemplateName\":\"ami-0abc\",\"OsType\":\"Linux\"}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var id = (int)Body(Send(HttpMethod.Get, route))["CloudOsTemplates"].Single(x => (string)x["DisplayName"] == name)["CloudOsTemplateId"];
            // Picks the other cloud's route, e.g. "amazon/os-templates" gives
            // "msazure/os-templates", to prove a template is listed only under the cloud it was
            // added to.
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
            // A GUID suffix makes the name unique per run, which matters because the
            // duplicate-name check below compares names.
            var name = "vlan-" + Guid.NewGuid().ToString("N");
            var added = Send(HttpMethod.Post, "virtualization/vlans", "{\"VLANName\":\"" + name + "\",\"VLANRange\":\"100-110\"}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            // VLAN lists are paged, so Page=1 is requested and the entries sit under Value rather
            // than a named array.
            var listed = Send(HttpMethod.Get, "virtualization/vlans?Page=1");
            Assert.True(listed.StatusCode == HttpStatusCode.OK, listed.Content.ReadAsStringAsync().Result);
            var id = (int)Body(listed)["Value"].Single(x => (string)x["VLANName"] == name)["VLANId"];
            // The single-VLAN read also wraps its object in Value; the range posted at creation is
            // expected back unchanged.
            Assert.Equal("100-110", (string)Body(Send(HttpMethod.Get, "virtualization/vlans/" + id))["Value"]["VLANRange"]);

            // The second post carries no VLANRange; the expected refusal and its "already exists"
            // message come from the reused name.
            var again = Send(HttpMethod.Post, "virtualization/vlans", "{\"VLANName\":\"" + name + "\"}");
            Assert.Equal(HttpStatusCode.BadRequest, again.StatusCode);
            Assert.Contains("already exists", again.Content.ReadAsStringAsync().Result);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "virtualization/vlans/" + id).StatusCode);
            // Deleting an already deleted VLAN is expected to give NotFound rather than OK.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Delete, "virtualization/vlans/" + id).StatusCode);
            // Removing a user link from the deleted VLAN is also expected to give NotFound.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Delete, "virtualization/vlans/" + id + "/user/1").StatusCode);
            Assert.DoesNotContain(Body(Send(HttpMethod.Get, "virtualization/vlans?Page=1"))["Value"], x => (int)x["VLANId"] == id);
        }
    
        [Fact]
        public void A_virtual_machine_is_made_run_snapshotted_reinstalled_transferred_and_deleted_on_its_hyper_v_host()
        {
            DatabaseSchema.EnsureCreated();
            int roleId, customerId;
            // The server, role, role setting and customer are added in one scope that is completed
            // before any request, so the API calls below can see them.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var server = uow.Repository<Server>().Add(new Server { Name = "hv-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.16" });
                var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = "HyperV" });
                // roleId holds the ServerRoleSetting id, not the ServerRole id; that setting id is
                // what every later request sends as ServerRoleId.
                roleId = uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<VirtualizationServerRole />" }).Id;
                customerId = uow.Repository<User>().Add(new User { UserName = "vm-" + Guid.NewGuid().ToString("N"), RoleId = 8, IsActive = true, CreatedDate = DateTime.Now }).Id;
                scope.Complete();
            }
            // Two templates are added to the new role so that the machine can later be reinstalled
            // from the first one onto the second.
            Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"Server 2019\",\"OsTemplateName\":\"win2019\",\"ServerRoleId\":" + roleId + "}");
            Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"Server 2022\",\"OsTemplateName\":\"win2022\",\"ServerRoleId\":" + roleId + "}");
            // The test relies on the list returning templates in the order they were added:
            // templates[0] is "Server 2019" and templates[1] "Server 2022", as the reinstall check
            // confirms.
            var templates = Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=" + roleId))["VmOsTemplates"].Select(x => (int)x["OsTemplateId"]).ToList();
            const string vms = "virtualization/virtual-machines";
            // Builds the create body for a given template id; it is reused at the end with an id
            // no template has, to check that a missing template is refused.
            Func<int, string> machine = template => "{\"DisplayName\":\"web01\",\"ServerRoleId\":" + roleId + ",\"OsTemplateId\":" + template + ",\"Cores\":2,\"Ram\":2048,\"HardDisk\":40}";

            var added = Send(HttpMethod.Post, vms, machine(templates[0]));
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            // vm is the machine's own route, "virtual-machines/{id}", used by every later step.
            var vm = vms + "/" + (int)Body(added)["VirtualMachineId"];
            // A newly made machine is expected to be listed in the Off state.
            Assert.Contains(Body(Send(HttpMethod.Get, vms + "?ServerRoleId=" + roleId))["VirtualMachines"], x => (string)x["DisplayName"] == "web01" && (int)x["VirtualMachineState"] == (int)VirtualMachineStateDto.Off);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, vm, "{\"DisplayName\":\"web01\",\"Cores\":4,\"Ram\":4096,\"HardDisk\":60}").StatusCode);
            Assert.Equal(4, (int)Body(Send(HttpMethod.Get, vm))["Cores"]);
            // Zero cores is expected to be refused, while the earlier update with 4 cores passed.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, vm, "{\"DisplayName\":\"web01\",\"Cores\":0,\"Ram\":4096,\"HardDisk\":60}").StatusCode);
            Assert.Equal(VirtualMachineStateDto.Started, (VirtualMachineStateDto)(int)Body(Send(HttpMethod.Put, vm + "/start"))["VirtualMachineState"]);
            // The snapshot is taken while the machine is Started; reverting to it later is
            // expected to leave the machine Started.
            var snapshot = Body(Send(HttpMethod.Put, vm + "/snapshots", "{\"SnapShotName\":\"before\"}"));
            Assert.Equal(VirtualMachineStateDto.Off, (VirtualMachineStateDto)(int)Body(Send(HttpMethod.Put, vm + "/shutdown"))["VirtualMachineState"]);
            // A second shutdown of a machine already Off is expected to be refused, with a message
            // that names the Off state.
            var stopAgain = Send(HttpMethod.Put, vm + "/shutdown");
            Assert.Equal(HttpStatusCode.BadRequest, stopAgain.StatusCode);
            Assert.Contains("is Off", stopAgain.Content.ReadAsStringAsync().Result);
            // PUT on a snapshot's route reverts to it; the machine was Off before this call and is
            // expected to be Started after it.
            Assert.Equal(VirtualMachineStateDto.Started, (VirtualMachineStateDto)(int)Body(Send(HttpMethod.Put, vm + "/snapshots/" + snapshot["SnapShotId"], "{\"SnapShotName\":\"before\"}"))["VirtualMachineState"]);
            Assert.Equal("before", (string)Body(Send(HttpMethod.Get, vm + "/snapshots"))["SnapShots"].Single()["SnapShotName"]);

            // Reinstall takes the machine id from the last segment of the vm route, e.g.
            // "virtual-machines/42" gives 42, together with the second template.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Post, vms + "/re-install", "{\"VirtualMachineId\":" + vm.Split('/').Last() + ",\"OsTemplateId\":" + templates[1] + "}").StatusCode);
            Assert.Equal("Server 2022", (string)Body(Send(HttpMethod.Get, vm))["OsTemplate"]);
            // A reinstall is expected to clear the machine's snapshots.
            Assert.Empty(Body(Send(HttpMethod.Get, vm + "/snapshots"))["SnapShots"]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, vm + "/transfer", "{\"TargetUserId\":" + customerId + "}").StatusCode);
            // After the transfer the machine is expected to be the only one listed for the new
            // customer, and to carry that customer as OwnerId.
            Assert.Equal(customerId, (int)Body(Send(HttpMethod.Get, vms + "?OwnerId=" + customerId))["VirtualMachines"].Single()["OwnerId"]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, vm).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, vm).StatusCode);
            // Template id 999999 is not among those added here, and creating a machine from it is
            // expected to be refused.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, vms, machine(999999)).StatusCode);
        }

        [Fact]
        public void An_ip_pool_address_is_added_given_to_a_customer_freed_and_deleted_and_one_of_another_network_refused()
        {
            DatabaseSchema.EnsureCreated();
            // A random server id keeps this pool apart, so the final list for it is expected to be
            // empty.
            var serverId = new Random().Next(100000, 900000);
            // Derives a /24 network from the first two GUID bytes: bytes 5 and 42 give 5 % 230 +
            // 20 = 25 and so "10.25.42.", with the second octet always between 20 and 249.
            var unique = Guid.NewGuid().ToByteArray(); var network = "10." + (20 + unique[0] % 230) + "." + unique[1] + ".";
            const string pool = "virtualization/ip-addresses";
            // Builds a pool entry for an address and its network address, always /24 on this
            // server.
            Func<string, string, string> entry = (address, net) => "{\"IpAddress\":\"" + address + "\",\"NetworkAddress\":\"" + net + "\",\"CIDRNotation\":24,\"ServerId\":" + serverId + "}";
            var added = Send(HttpMethod.Post, pool, entry(network + "7", network + "0"));
            // The add is expected to answer 201 Created, unlike most other add routes here, which
            // answer 200.
            Assert.True(added.StatusCode == HttpStatusCode.Created, added.Content.ReadAsStringAsync().Result);
            var id = (int)Body(added)["IpAddressId"];
            // Adding the same address again is checked through the body's Code field, which must
            // be "409".
            Assert.Equal("409", (string)Body(Send(HttpMethod.Post, pool, entry(network + "7", network + "0")))["Code"]);
            // A network address that is not the .0 of the /24 block is expected to be refused.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, pool, entry(network + "8", network + "5")).StatusCode);
            // An address in a second network on the same server is expected to be refused as well.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, pool, entry("192.168.9.9", "192.168.9.0")).StatusCode);

            // The address is assigned by its text, not by its id; the read that follows checks
            // user 5 holds it.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, pool + "/assign-user-ipaddress", "{\"UserId\":5,\"IpAddress\":\"" + network + "7\"}").StatusCode);
            Assert.Equal(5, (int)Body(Send(HttpMethod.Get, pool + "/" + id))["UserId"]);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, pool + "/unassign-user-ipaddress/" + id).StatusCode);
            // Once unassigned the address is expected to show UserId 0 in the server's list.
            Assert.Equal(network + "7", (string)Body(Send(HttpMethod.Get, pool + "?ServerId=" + serverId))["IpAddresses"].Single(x => (int)x["UserId"] == 0)["IpAddress"]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, pool + "/" + id).StatusCode);
            Assert.Empty(Body(Send(HttpMethod.Get, pool + "?ServerId=" + serverId))["IpAddresses"]);
        }

        [Fact]
        public void A_nat_mapping_is_added_listed_and_deleted_and_an_internal_address_mapped_twice_refused()
        {
            DatabaseSchema.EnsureCreated();
            // The random server id lets the mapping be found in the unfiltered NAT list below.
            var serverId = new Random().Next(100000, 900000);
            const string nat = "panel-conf/nat-ip-addresses";
            var mapping = "{\"ServerId\":" + serverId + ",\"InternalIpAddress\":\"10.0.0.5\",\"ExternalIpAddress\":\"203.0.113.5\"}";
            var added = Send(HttpMethod.Post, nat, mapping);
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            // Posting the identical mapping again is expected to return Code "409" in its body.
            Assert.Equal("409", (string)Body(Send(HttpMethod.Post, nat, mapping))["Code"]);
            // The NAT list takes no filter, so this run's mapping is picked out by its random
            // ServerId.
            var id = (int)Body(Send(HttpMethod.Get, nat))["NatIpAddresses"].Single(x => (int)x["ServerId"] == serverId)["Id"];
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, nat + "/" + id).StatusCode);
            Assert.DoesNotContain(Body(Send(HttpMethod.Get, nat))["NatIpAddresses"], x => (int)x["Id"] == id);
        }

        [Fact]
        public void An_amazon_machine_is_launched_in_its_roles_account_stopped_started_and_deleted()
        {
            DatabaseSchema.EnsureCreated();
            Server server;
            using (var scope = new UnitOfWorkScope())
            {
                // The server is committed before GiveRole is called, because that helper attaches
                // the Amazon role to its id.
                server = new UnitOfWork().Repository<Server>().Add(new Server { Name = "aws-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.17" });
                scope.Complete();
            }
            // The role's settings XML carries the account keys and region that the machine launch
            // below is expected to use.
            var roleId = (int)ServersAreaTests.GiveRole(server.Id, "Amazon", "<AmazonServerRole><AccessKeyId>AKIA17</AccessKeyId><SecretAccessKey>secret</SecretAccessKey><Region>eu-west-1</Region></AmazonServerRole>")["Id"];
            var name = "ami-" + Guid.NewGuid().ToString("N");
            Send(HttpMethod.Post, "amazon/os-templates", "{\"DisplayName\":\"" + name + "\",\"CloudOsTemplateName\":\"ami-0abc\",\"OsType\":\"Linux\"}");
            // As with the other shared template lists, the new template is found by its
            // GUID-suffixed DisplayName.
            var template = (int)Body(Send(HttpMethod.Get, "amazon/os-templates"))["CloudOsTemplates"].Single(x => (string)x["DisplayName"] == name)["CloudOsTemplateId"];
            const string vms = "amazon/virtual-machines";

            var added = Send(HttpMethod.Post, vms, "{\"DisplayName\":\"app01\",\"ServerRoleId\":" + roleId + ",\"CloudOsTemplateId\":" + template + ",\"InstanceSize\":\"t3.micro\"}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var vm = vms + "/" + (int)Body(added)["VirtualMachineId"];
            var listed = Body(Send(HttpMethod.Get, vms + "?ServerRoleId=" + roleId))["VirtualMachines"].Single();
            // A launched instance is expected to get an id starting "i-" and to be listed as
            // running.
            Assert.StartsWith("i-", (string)listed["VirtualMachineGuid"]);
            Assert.Equal("running", (string)listed["Status"]);

            // Changing InstanceSize while the instance is running is expected to be refused; the
            // same request is accepted once it is stopped.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, vm, "{\"DisplayName\":\"app01\",\"ServerRoleId\":" + roleId + ",\"CloudOsTemplateId\":" + template + ",\"InstanceSize\":\"t3.large\"}").StatusCode);
            Assert.Equal("stopped", (string)Body(Send(HttpMethod.Put, vm + "/shutdown"))["Status"]);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, vm, "{\"DisplayName\":\"app01\",\"ServerRoleId\":" + roleId + ",\"CloudOsTemplateId\":" + template + ",\"InstanceSize\":\"t3.large\"}").StatusCode);
            Assert.Equal("t3.large", (string)Body(Send(HttpMethod.Get, vm))["InstanceSize"]);
            // The state route must still report stopped after the resize.
            Assert.Equal("stopped", (string)Body(Send(HttpMethod.Get, vm + "/state"))["Status"]);
            // Rebooting a stopped instance is expected to be refused.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, vm + "/reboot").StatusCode);
            Assert.Equal("running", (string)Body(Send(HttpMethod.Put, vm + "/start"))["Status"]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, vm).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, vm).StatusCode);
            // An unknown template id is expected to be refused.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, vms, "{\"DisplayName\":\"app02\",\"ServerRoleId\":" + roleId + ",\"CloudOsTemplateId\":999999}").StatusCode);
        }

        [Fact]
        public void A_machine_of_the_host_is_imported_and_given_a_pool_address_which_is_released_and_a_taken_one_refused()
        {
            DatabaseSchema.EnsureCreated();
            int serverId, roleId;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                serverId = uow.Repository<Server>().Add(new Server { Name = "hv-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.18" }).Id;
                var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = "HyperV" });
                // As in the Hyper-V test, roleId is the ServerRoleSetting id that the API takes as
                // ServerRoleId.
                roleId = uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = serverId, ServerRoleId = role.Id, Settings = "<VirtualizationServerRole />" }).Id;
                scope.Complete();
            }
            Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"Server 2019\",\"OsTemplateName\":\"win2019\",\"ServerRoleId\":" + roleId + "}");
            var template = (int)Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=" + roleId))["VmOsTemplates"].First()["OsTemplateId"];
            var made = (int)Body(Send(HttpMethod.Post, "virtualization/virtual-machines", "{\"DisplayName\":\"db01\",\"ServerRoleId\":" + roleId + ",\"OsTemplateId\":" + template + ",\"Cores\":1,\"Ram\":1024,\"HardDisk\":20}"))["VirtualMachineId"];
            // The GUID read here is the host-side identity that later requests use to find the
            // machine on the host.
            var guid = (string)Body(Send(HttpMethod.Get, "virtualization/virtual-machines/" + made))["VirtualMachineGuid"];
            // While the panel still tracks the machine, importing its GUID is expected to return
            // Code "409".
            Assert.Equal("409", (string)Body(Send(HttpMethod.Post, "virtualization/virtual-machines/importvm", "{\"VirtualMachineGuid\":\"" + guid + "\",\"ServerRoleId\":" + roleId + "}"))["Code"]);
            using (var scope = new UnitOfWorkScope())
            {
                // The panel forgets the machine; the host keeps it.
                var repository = new UnitOfWork().Repository<VirtualMachine>();
                // Marking the row IsDeleted directly in the database makes the panel forget the
                // machine without any call reaching the host.
                var row = repository.FirstOrDefault(x => x.Id == made);
                row.IsDeleted = true;
                repository.Update(row);
                scope.Complete();
            }
            // The host-side list for the server must still include the machine, which the import
            // below depends on.
            Assert.Contains(Body(Send(HttpMethod.Get, "virtualization-server/" + serverId + "/virtual-machines"))["VirtualMachines"], x => (string)x["VirtualMachineGuid"] == guid);
            Assert.Equal(1, (int)Body(Send(HttpMethod.Get, "virtualization-server/" + serverId + "/virtual-machines/" + guid))["Cores"]);
            var imported = Send(HttpMethod.Post, "virtualization/virtual-machines/importvm", "{\"VirtualMachineGuid\":\"" + guid + "\",\"ServerRoleId\":" + roleId + "}");
            Assert.True(imported.StatusCode == HttpStatusCode.OK, imported.Content.ReadAsStringAsync().Result);
            // The import gives the machine a new panel id, used for the address steps that follow.
            var again = (int)Body(imported)["VirtualMachineId"];
            // A GUID the host does not know is expected to give NotFound.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Post, "virtualization/virtual-machines/importvm", "{\"VirtualMachineGuid\":\"no-such-guid\",\"ServerRoleId\":" + roleId + "}").StatusCode);

            // Same network derivation as in the pool test, so this server's pool does not clash
            // with other runs.
            var unique = Guid.NewGuid().ToByteArray(); var network = "10." + (20 + unique[0] % 230) + "." + unique[1] + ".";
            Send(HttpMethod.Post, "virtualization/ip-addresses", "{\"IpAddress\":\"" + network + "9\",\"NetworkAddress\":\"" + network + "0\",\"CIDRNotation\":24,\"ServerId\":" + serverId + "}");
            // The second entry also sends SubnetMask; it is expected to be added with 201 Created.
            Assert.Equal(HttpStatusCode.Created, Send(HttpMethod.Post, "virtualization/ip-addresses", "{\"IpAddress\":\"" + network + "10\",\"NetworkAddress\":\"" + network + "0\",\"CIDRNotation\":24,\"SubnetMask\":\"255.255.255.0\",\"ServerId\":" + serverId + "}").StatusCode);
            var vm = "virtualization/virtual-machines/" + again;
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, vm + "/ip-addresses", "{\"IpAddresses\":[{\"IpAddress\":\"" + network + "9\"}]}").StatusCode);
            var assigned = Body(Send(HttpMethod.Get, vm + "/ip-addresses"))["IpAddresses"].Single();
            Assert.Equal(network + "9", (string)assigned["IpAddress"]);
            // Giving the machine an address it already holds is expected to be refused.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, vm + "/ip-addresses", "{\"IpAddresses\":[{\"IpAddress\":\"" + network + "9\"}]}").StatusCode);
            // The release uses the IpAddressId read back from the machine's address list.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, vm + "/ip-addresses/" + assigned["IpAddressId"]).StatusCode);
            Assert.Empty(Body(Send(HttpMethod.Get, vm + "/ip-addresses"))["IpAddresses"]);
        }

        [Fact]
        public void An_azure_account_signs_in_through_the_cloud_agent_and_one_without_its_password_is_refused()
        {
            DatabaseSchema.EnsureCreated();
            // Signing in is expected to succeed and to list no subscriptions.
            var signedIn = Send(HttpMethod.Post, "msazure/details", "{\"UserName\":\"ops@example.test\",\"Password\":\"secret\"}");
            Assert.True(signedIn.StatusCode == HttpStatusCode.OK, signedIn.Content.ReadAsStringAsync().Result);
            Assert.Empty(Body(signedIn)["Subscriptions"]);
            // The same body without Password is expected to be refused.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "msazure/details", "{\"UserName\":\"ops@example.test\"}").StatusCode);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Get, "msazure/regions").StatusCode);
        }

        [Fact]
        public void An_amazon_account_signs_in_through_the_cloud_agent_and_one_without_its_secret_is_refused()
        {
            DatabaseSchema.EnsureCreated();
            var signedIn = Send(HttpMethod.Post, "amazon/details", "{\"AccessKeyId\":\"AKIA-NONE\",\"SecretAccessKey\":\"secret\"}");
            Assert.True(signedIn.StatusCode == HttpStatusCode.OK, signedIn.Content.ReadAsStringAsync().Result);
            // Signing in is expected to succeed and to list no regions.
            Assert.Empty(Body(signedIn)["Regions"]);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "amazon/details", "{\"AccessKeyId\":\"AKIA-NONE\"}").StatusCode);

            // A customer of the host whose role may change the Amazon settings but not read them is refused them.
            User customer;
            PermissionCategoryPermissions right;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var host = uow.Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
                // A random role id between 1000 and 100999 gives the customer a role that holds
                // only the permission added below.
                var roleId = 1000 + new Random().Next(100000);
                customer = uow.Repository<User>().Add(new User { UserName = "aws-" + Guid.NewGuid().ToString("N"), Password = "secret", RoleId = roleId, OwnerId = host, CreatedBy = host, IsActive = true, CreatedDate = DateTime.Now });
                // The Amazon permission category is reused if it exists and created otherwise, so
                // repeated runs do not add a second one.
                var amazon = uow.Repository<PermissionCategory>().FirstOrDefault(x => x.Name == "Amazon") ?? uow.Repository<PermissionCategory>().Add(new PermissionCategory { Name = "Amazon" });
                // AllocatedInput is the only right set on the permission row; the test expects
                // this not to be enough to read the Amazon details.
                right = uow.Repository<PermissionCategoryPermissions>().Add(new PermissionCategoryPermissions { PermissionCategoryId = amazon.Id, RoleId = roleId, AllocatedInput = true });
                scope.Complete();
            }
            // The finally block deletes the permission row even when an assertion fails.
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, "amazon/details") { Content = new StringContent("{\"AccessKeyId\":\"AKIA-NONE\",\"SecretAccessKey\":\"secret\"}", System.Text.Encoding.UTF8, "application/json") };
                // Basic credentials are Base64 of "username:token", with the token taken from a
                // real sign-in of the customer rather than the password.
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(customer.UserName + ":" + (string)ApiCoreTests.SignIn(customer.UserName, "secret")["Token"])));
                var refused = ApiStartTests.Send(request);
                Assert.Equal(HttpStatusCode.Forbidden, refused.StatusCode);
                // A refused request must carry no Regions in its body.
                Assert.DoesNotContain("Regions", refused.Content.ReadAsStringAsync().Result);
            }
            finally
            {
                using (var scope = new UnitOfWorkScope())
                {
                    new UnitOfWork().Repository<PermissionCategoryPermissions>().Delete(right);
                    scope.Complete();
                }
            }
        }

        [Fact]
        public void A_virtualization_server_is_reached_through_its_agent_and_a_switch_list_without_a_server_refused()
        {
            DatabaseSchema.EnsureCreated();
            int serverId;
            using (var scope = new UnitOfWorkScope())
            {
                serverId = new UnitOfWork().Repository<Server>().Add(new Server { Name = "hv-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.19" }).Id;
                scope.Complete();
            }
            // Connecting by server id through the agent is expected to succeed for a freshly added
            // server.
            var connected = Send(HttpMethod.Post, "virtualization-server/Connect", "{\"ServerId\":" + serverId + "}");
            Assert.True(connected.StatusCode == HttpStatusCode.OK, connected.Content.ReadAsStringAsync().Result);
            // ServerId 0 is expected to be refused when listing virtual switches.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Get, "virtualization-server/virtual-switches?ServerId=0").StatusCode);
        }
}
}
