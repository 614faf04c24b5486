/*
 * Exercises Active Directory organizations, trusted directories, directory objects, sub-OUs,
 * synchronization and SharePoint sites in two ways: by resolving transaction services from the
 * program's Autofac container and by sending authenticated HTTP requests through the
 * ApiStartTests, ApiCoreTests and ServersAreaTests helpers. Each test first seeds a server, a
 * server role and the setting joining them, then works on an organization with a GUID-based name
 * so runs do not collide. The first two tests undo their rows by leaving a UnitOfWorkScope
 * uncompleted. The others commit their seed rows and delete what they made in a finally block.
 * Every lookup of the user named "host" requires that user to exist already.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Autofac;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.Organization;
using Newtonsoft.Json.Linq;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Organizations, Active Directory and SharePoint, through the program's own container.</summary>
    public class OrganizationsTests : IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this constructor runs before
        /// every test; the ConfiguredAgentsFixture is created once for the class and is not taken
        /// here.
        /// </summary>
        public OrganizationsTests()
        {
            // Runs before any test body opens a UnitOfWork or calls the API.
            DatabaseSchema.EnsureCreated();
        }

        /// <summary>A server holding the Active Directory role, as the servers' rows record it.</summary>
        internal static int DirectoryRole(UnitOfWork uow)
        {
            var server = uow.Repository<Server>().Add(new Server { Name = "dc-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.14" });
            // Each call adds a new role row rather than reusing one, so every caller owns its own
            // role id to put in ServerRoleId and later remove.
            var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = ServerRoleNames.ActiveDirectory });
            // The setting row ties the new server to the new role; server.Id and role.Id are read
            // straight from the entities that Add returned.
            uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<ActiveDirectoryServerRole />" });
            // Only the role id goes back. Whether these rows outlive the call depends on the
            // caller's UnitOfWorkScope: completed in the later tests, left uncompleted in the
            // first two.
            return role.Id;
        }

        /// <summary>
        /// Every call runs before the first assert, and the asserts then check each result in turn.
        /// </summary>
        [Fact]
        public void Active_directory_organization_is_made_on_the_directory_and_a_taken_name_refused()
        {
            // The test stops here if ApiStartTests.Client is null.
            Assert.NotNull(ApiStartTests.Client);
            // Services resolved from this lifetime scope are disposed together with it when the
            // using block ends.
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            using (new UnitOfWorkScope()) // never completed: the rows are not kept
            {
                // Created inside the open UnitOfWorkScope, so the rows DirectoryRole adds belong
                // to that scope.
                var uow = new UnitOfWork();
                var roleId = DirectoryRole(uow);
                // FirstOrDefault returns null when no user is named "host", and reading Id then
                // throws, so that user must already exist.
                var host = uow.Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
                var organizations = lifetime.Resolve<IOrganizationTransaction>();
                // The first 8 hex digits of a new GUID make a name such as "org" plus eight
                // characters, new on each run.
                var name = "org" + Guid.NewGuid().ToString("N").Substring(0, 8);

                // The owner id passed here is later expected back as OwnerId.
                var added = organizations.SaveActiveDirectoryOrganization(new ActiveDirectoryOrganizationDto { SystemName = name, ServerRoleId = roleId }, host);
                // Saves the same name a second time; the result is expected to carry Conflict
                // rather than create a second organization.
                var again = organizations.SaveActiveDirectoryOrganization(new ActiveDirectoryOrganizationDto { SystemName = name, ServerRoleId = roleId }, host);
                // The search term is the full unique name, so only this test's organization can
                // match it.
                var listed = organizations.GetActiveDirectoryOrganizations(new OrganizationSearchDto { SearchTerm = name }, host);
                // Deletes through the id returned by the first save, not the refused second one.
                var deleted = organizations.DeleteActiveDirectoryOrganization(added.OrganizationId, host);

                Assert.True(added.Success, added.Message);
                Assert.Equal(host, added.OwnerId);
                // Assert.Single passes only when exactly one organization is listed, which shows
                // that the refused second save added no row.
                Assert.Equal(name, Assert.Single(listed.Organizations).SystemName);
                Assert.Equal(HttpStatusCode.Conflict, again.HttpStatus);
                // The refusal message must match exactly, with the name placed between
                // "Organization " and " already exists".
                Assert.Equal("Organization " + name + " already exists", again.Message);
                Assert.True(deleted.Success, deleted.Message);
                // After deletion, the details lookup for the same id must report NotFound.
                Assert.Equal(HttpStatusCode.NotFound, organizations.GetOrganizationDetails(host, added.OrganizationId).HttpStatus);
            }
        }

        [Fact]
        public void Trusted_directory_is_added_given_an_organization_listed_and_deleted()
        {
            Assert.NotNull(ApiStartTests.Client);
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            using (new UnitOfWorkScope()) // never completed: the rows are not kept
            {
                var uow = new UnitOfWork();
                var roleId = DirectoryRole(uow);
                var host = uow.Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
                // The organization is created inline; only its OrganizationId is used below, to
                // link it to the trust.
                var organization = lifetime.Resolve<IOrganizationTransaction>().SaveActiveDirectoryOrganization(new ActiveDirectoryOrganizationDto { SystemName = "tr" + Guid.NewGuid().ToString("N").Substring(0, 8), ServerRoleId = roleId }, host);
                var trusts = lifetime.Resolve<IActiveDirectoryTransaction>();

                // Registers a trusted directory by display name, domain controller and admin
                // credentials; the returned ActiveDirectoryTrustId keys every later trust call.
                var trust = trusts.AddTrustedActiveDirectory(new ActiveDirectoryDto { DisplayName = "Corp", DomainController = "dc1.corp.example", ADAdmin = "admin", ADAdminPassword = "secret" });
                // Passing a one-element array links exactly this organization to the trust.
                trusts.AddRemoveTrustOrganizations(trust.ActiveDirectoryTrustId, new[] { new ActiveDirectoryTrustOrganizationDto { OrganizationId = organization.OrganizationId } });
                // The links are read right after linking, before the empty call below clears them.
                var linked = trusts.GetActiveDirectoryTrustOrganizations(trust.ActiveDirectoryTrustId);
                // Details are read while the trust still exists, since after deletion they are
                // expected to be null.
                var stored = trusts.GetTrustedActiveDirectoryDetails(trust.ActiveDirectoryTrustId);
                // An empty array leaves the trust with no linked organizations, as the assert on
                // GetActiveDirectoryTrustOrganizations confirms.
                trusts.AddRemoveTrustOrganizations(trust.ActiveDirectoryTrustId, new ActiveDirectoryTrustOrganizationDto[0]);

                Assert.True(trust.Success, trust.Message);
                // Exactly one linked organization, and it is the one created above.
                Assert.Equal(organization.OrganizationId, Assert.Single(linked.Organizations).OrganizationId);
                Assert.Empty(trusts.GetActiveDirectoryTrustOrganizations(trust.ActiveDirectoryTrustId).Organizations);
                Assert.Equal("admin", stored.ADAdmin);
                Assert.True(trusts.DeleteTrustedActiveDirectory(trust.ActiveDirectoryTrustId).Success);
                Assert.Null(trusts.GetTrustedActiveDirectoryDetails(trust.ActiveDirectoryTrustId));
                // Once the trust is deleted, asking for sub-OUs through its id yields an empty
                // OUList.
                Assert.Empty(trusts.GetSubOUs(organization.OrganizationId, trust.ActiveDirectoryTrustId).OUList);
                Assert.Equal("dc1.corp.example/DC=corp,DC=example", trusts.GetADDomainDN(new BRARENEX.Workflow.Apis.Models.ExchangeServer.ExchangeSettingsDto { ADDomainController = "LDAP://dc1.corp.example", AdOUPath = "OU=Sales,DC=corp,DC=example" }).Message);
            }
        }

        [Fact]
        public void Directory_objects_are_made_joined_changed_listed_and_deleted()
        {
            Assert.NotNull(ApiStartTests.Client);
            // Signs in as "host" and takes the "Token" value, which later becomes the password
            // half of Basic authorization headers.
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var name = "ad" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int roleId, host;
            // This scope is completed, so the role and its server stay in the database for the
            // organization calls and HTTP requests that follow. The finally block removes them
            // again.
            using (var scope = new UnitOfWorkScope())
            {
                roleId = DirectoryRole(new UnitOfWork());
                host = new UnitOfWork().Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
                scope.Complete();
            }
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            {
                var organizations = lifetime.Resolve<IOrganizationTransaction>();
                var objects = lifetime.Resolve<IActiveDirectoryObjectTransaction>();
                // Created before the try block, so the finally block only runs once an
                // organization result exists.
                var organization = organizations.SaveActiveDirectoryOrganization(new ActiveDirectoryOrganizationDto { SystemName = name, ServerRoleId = roleId }, host);
                try
                {
                    // The "Sales" sub-organization is what later shows up as "OU=Sales," plus the
                    // organization's OuPath.
                    var sub = organizations.SaveActiveDirectorySubOrganization(new ActiveDirectorySubOrganizationDto { OrganizationId = organization.OrganizationId, SystemName = "Sales" }, host);
                    // Local helper that creates an object of the given type directly through the
                    // transaction. DisplayName copies SystemName, every object gets the same
                    // password, and a new GUID string and 0 fill the last two arguments.
                    ActiveDirectoryObjectDto Add(ActiveDirectoryObjectType type, string systemName, string upn, string email) => objects.CreateActiveDirectoryObject(new ActiveDirectoryObjectDto
                    {
                        OrganizationId = organization.OrganizationId, ActiveDirectoryObjectType = (int)type, SystemName = systemName, DisplayName = systemName, UPN = upn, Email = email, Password = "Secret1!"
                    }, Guid.NewGuid().ToString(), 0);
                    // The user is created over HTTP instead, posting a JSON body whose UPN is
                    // built from the organization name.
                    var post = new HttpRequestMessage(HttpMethod.Post, "active-directory/organizations/" + organization.OrganizationId + "/users")
                    {
                        Content = new StringContent("{\"SystemName\":\"asmith\",\"DisplayName\":\"Ann Smith\",\"UPN\":\"asmith@" + name + ".example\",\"Password\":\"Secret1!\",\"OrganizationId\":" + organization.OrganizationId + "}", Encoding.UTF8, "application/json")
                    };
                    // Basic authorization carries "host:" followed by the token, Base64-encoded as
                    // UTF-8.
                    post.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + token)));
                    var posted = ApiStartTests.Send(post);
                    // The response body is mapped onto the same DTO type the transaction returns,
                    // so its DistinguishedName and ActiveDirectoryObjectId can be used below like
                    // those of the other objects.
                    var user = JObject.Parse(posted.Content.ReadAsStringAsync().Result).ToObject<ActiveDirectoryObjectDto>();
                    var contact = Add(ActiveDirectoryObjectType.Contact, "partner", null, "partner@elsewhere.example");
                    var group = Add(ActiveDirectoryObjectType.Group, "staff", null, "staff@" + name + ".example");
                    // Reuses the UPN of the user posted above, so this creation is expected to be
                    // refused with Conflict and is left out of the expected object list.
                    var again = Add(ActiveDirectoryObjectType.User, "asmith2", "asmith@" + name + ".example", null);

                    // The routes name no server: the transaction finds the organization's.
                    string Route(string path) => "active-directory/organizations/" + organization.OrganizationId + "/" + path;
                    // Builds one member item as JSON; IsActive true adds the object to the group,
                    // false removes it. For example, Member(contact, false) gives
                    // {"DistinguishedName":"<contact DN>","IsActive":false}.
                    string Member(ActiveDirectoryObjectDto made, bool add) => "{\"DistinguishedName\":\"" + made.DistinguishedName + "\",\"IsActive\":" + (add ? "true" : "false") + "}";
                    // Adds the user and the contact to the group in one PUT.
                    var joined = ServersAreaTests.Send(HttpMethod.Put, Route("groups/members"), "{\"DistinguishedName\":\"" + group.DistinguishedName + "\",\"Items\":[" + Member(user, true) + "," + Member(contact, true) + "]}");
                    // Counted between the add and the removal, so 2 is expected: the user and the
                    // contact.
                    var both = objects.GetObjectMemberDetails(new AdObjectDto { DdObjectGudId = group.ActiveDirectoryObjectId.ToString() }).Items.Count;
                    // Sends only the contact with IsActive false. The user is not listed in this
                    // request and is expected to stay a member.
                    var left = ServersAreaTests.Send(HttpMethod.Put, Route("groups/members"), "{\"DistinguishedName\":\"" + group.DistinguishedName + "\",\"Items\":[" + Member(contact, false) + "]}");
                    // After this change the user's account is expected to require a new password
                    // at next logon.
                    var password = ServersAreaTests.Send(HttpMethod.Put, Route("users/password"), "{\"DistinguishedName\":\"" + user.DistinguishedName + "\",\"NewPassword\":\"Secret2!\"}");
                    // The user starts enabled, so one toggle leaves it disabled, as the later
                    // asserts on IsDisabled and "Enabled" check.
                    var toggled = ServersAreaTests.Send(HttpMethod.Put, Route("users/enable-disable"), "{\"DistinguishedName\":\"" + user.DistinguishedName + "\"}");
                    // The response is discarded.
                    ServersAreaTests.Send(HttpMethod.Get, "active-directory/contacts/" + contact.ActiveDirectoryObjectId + "/general-profile");
                    var listed = ApiCoreTests.Get("active-directory/organizations/" + organization.OrganizationId + "/objects", "host", token);
                    var body = listed.Content.ReadAsStringAsync().Result;
                    // The OU read through its own server, whose domain is not among the configured controllers.
                    var ous = lifetime.Resolve<IActiveDirectoryTransaction>().GetChildOUs(new OrganizationalUnitDto { DomainControllerConfiguredOu = new System.Collections.Generic.List<BRARENEX.Workflow.Apis.Models.ExchangeServer.DomainControllerDto>
                    {
                        new BRARENEX.Workflow.Apis.Models.ExchangeServer.DomainControllerDto { Fqdn = "dc1.corp.example", Connectivity = true }
                    } }, "127.0.0.14/" + organization.OuPath);
                    // The group's members read through its server (by address) from the domain's root; the group given its manager.
                    var members = lifetime.Resolve<IActiveDirectoryTransaction>().GetGroupMembers("127.0.0.14", "DC=corp,DC=example", null, null, group.DistinguishedName);
                    // Makes the user the group's manager; the assert on ManagedBy reads it back
                    // through the organization's directory.
                    objects.UpdateGroupAdmin(new GroupMangaedByDto { DistinguishedName = group.DistinguishedName, People = new AdObjectsListDto { Items = new[] { new AdObjectDto { Dn = user.DistinguishedName, EndpointId = user.SiteId } } } });

                    Assert.True(sub.Success, sub.Message);
                    // A null Message together with the OU list means the read succeeded.
                    Assert.Null(ous.Message);
                    Assert.Equal(2, ous.OUList.Count);
                    // Both sides are sorted, so the order the OUs come back in does not matter. A
                    // "Users" OU is expected beside "Sales" even though only "Sales" is created
                    // directly here.
                    Assert.Equal(new[] { "OU=Sales," + organization.OuPath, "OU=Users," + organization.OuPath }, ous.OUList.Select(x => x.OuPath).OrderBy(x => x));
                    Assert.Equal(new[] { "Sales", "Users" }, ous.OUList.Select(x => x.Name).OrderBy(x => x));
                    Assert.Equal(user.DistinguishedName, Assert.Single(members.Items).DistinguishedName);
                    // Finds the organization's directory and runs GetObjectDetails on the group
                    // through it; the result's ManagedBy must be the user set as manager above.
                    Assert.Equal(user.DistinguishedName, OrganizationDirectory.Call(lifetime.Resolve<IEndpointsTransaction>(), OrganizationDirectory.Find(organization.OrganizationId), directory => directory.GetObjectDetails(
                        new AdObjectPDto { OrganizationName = name, DistinguishedName = group.DistinguishedName })).ManagedBy);
                    Assert.Equal(HttpStatusCode.Created, posted.StatusCode);
                    Assert.Equal(HttpStatusCode.Conflict, again.HttpStatus);
                    // The four PUT statuses are compared as one array, so a failure shows all of
                    // them at once.
                    Assert.Equal(new[] { HttpStatusCode.OK, HttpStatusCode.OK, HttpStatusCode.OK, HttpStatusCode.OK }, new[] { joined.StatusCode, left.StatusCode, password.StatusCode, toggled.StatusCode });
                    Assert.Equal(2, both);
                    // After the contact's removal, a member read through the user's SiteId must
                    // return only the user.
                    Assert.Equal(user.DistinguishedName, Assert.Single(objects.GetGroupMembers(new AdObjectDto { Dn = group.DistinguishedName, EndpointId = user.SiteId }).Items).DistinguishedName);
                    Assert.True(OrganizationDirectory.Call(lifetime.Resolve<IEndpointsTransaction>(), OrganizationDirectory.Find(organization.OrganizationId), directory => directory.GetAdAccountExpiryDate(
                        new AdObjectPDto { OrganizationName = name, DistinguishedName = user.DistinguishedName })).RequirePasswordOnNextLogon);
                    // The stored object records the toggle as IsDisabled.
                    Assert.True(objects.GetActiveDirectoryObject(user.ActiveDirectoryObjectId).IsDisabled);
                    // The contact must still exist after its removal from the group; leaving a
                    // group does not delete the object.
                    Assert.NotNull(objects.GetActiveDirectoryObject(contact.ActiveDirectoryObjectId));
                    // The response body is the failure message, so a non-OK listing shows what the
                    // API returned.
                    Assert.True(listed.StatusCode == HttpStatusCode.OK, body);
                    var items = JObject.Parse(body)["OrganizationObjects"];
                    // Five distinguished names are expected: the two OUs and the user, contact and
                    // group. Both sides are sorted before they are compared.
                    Assert.Equal(new[] { "OU=Sales," + organization.OuPath, "OU=Users," + organization.OuPath, user.DistinguishedName, contact.DistinguishedName, group.DistinguishedName }.OrderBy(x => x),
                        items.Select(x => (string)x["DistinguishedName"]).OrderBy(x => x));
                    // The listing reports the toggled user as not enabled.
                    Assert.False(items.Single(x => (string)x["Name"] == "asmith")["Enabled"].Value<bool>());

                    // Each created object is deleted and each deletion must succeed; the user is
                    // then read once more to confirm it is gone.
                    foreach (var made in new[] { user, contact, group })
                        Assert.True(objects.DeleteActiveDirectoryObject(made.ActiveDirectoryObjectId).Success);
                    Assert.Null(objects.GetActiveDirectoryObject(user.ActiveDirectoryObjectId));
                }
                finally
                {
                    // Cleanup runs whether or not an assert failed. The organization is removed
                    // first, then the role id is handed to SkypeTests.RemoveRole.
                    organizations.DeleteActiveDirectoryOrganization(organization.OrganizationId, host);
                    SkypeTests.RemoveRole(roleId);
                }
            }
        }

        [Fact]
        public void Sub_OU_user_is_read_disabled_and_deleted_and_objects_and_a_sub_OU_are_made_with_its_id()
        {
            Assert.NotNull(ApiStartTests.Client);
            int roleId, host;
            using (var scope = new UnitOfWorkScope())
            {
                roleId = DirectoryRole(new UnitOfWork());
                host = new UnitOfWork().Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
                scope.Complete();
            }
            // Resolved from the root container rather than from a lifetime scope.
            var organizations = AutofacWebApiConfig.Container.Resolve<IOrganizationTransaction>();
            var objects = AutofacWebApiConfig.Container.Resolve<IActiveDirectoryObjectTransaction>();
            var organization = organizations.SaveActiveDirectoryOrganization(new ActiveDirectoryOrganizationDto { SystemName = "so" + Guid.NewGuid().ToString("N").Substring(0, 8), ServerRoleId = roleId }, host);
            try
            {
                organizations.SaveActiveDirectorySubOrganization(new ActiveDirectorySubOrganizationDto { OrganizationId = organization.OrganizationId, SystemName = "Audit" }, host);
                // OU names the Audit sub-OU explicitly, so the user's distinguished name becomes
                // "CN=ivo,OU=Audit," plus the organization's OuPath.
                var user = objects.CreateActiveDirectoryObject(new ActiveDirectoryObjectDto
                {
                    OrganizationId = organization.OrganizationId, ActiveDirectoryObjectType = (int)ActiveDirectoryObjectType.User, SystemName = "ivo", DisplayName = "Ivo",
                    UPN = "ivo@" + organization.SystemName + ".example", Password = "Secret1!", OU = "OU=Audit," + organization.OuPath
                }, Guid.NewGuid().ToString(), 0);
                var read = objects.GetActiveDirectoryObject(user.ActiveDirectoryObjectId);
                // The object read just before is passed in together with IsEnabled false; the
                // reads before and after show the change from enabled to disabled.
                objects.UpdateActiveDirectoryUserStatus(read, new ActiveDirectoryObjectStatusDto { IsEnabled = false });
                var disabled = objects.GetActiveDirectoryObject(user.ActiveDirectoryObjectId);
                objects.DeleteActiveDirectoryObject(user.ActiveDirectoryObjectId);
                // After deletion, the HTTP lookup of the same id must answer NotFound.
                var gone = ServersAreaTests.Send(HttpMethod.Get, "active-directory/users/" + user.ActiveDirectoryObjectId);
                var listed = ServersAreaTests.Body(ServersAreaTests.Send(HttpMethod.Get, "active-directory/organizations/" + organization.OrganizationId + "/objects"))["OrganizationObjects"];
                // At this point "Audit" is the only child of the organization, so the first row
                // with that ParentId is the sub-OU.
                var subOu = new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.ParentId == organization.OrganizationId).Id;
                // The body names no OrganizationId; the sub-OU id in the route decides placement,
                // and the user is expected under "OU=Users,OU=Audit,".
                var own = ServersAreaTests.Send(HttpMethod.Post, "active-directory/organizations/" + subOu + "/users", "{\"SystemName\":\"eva\",\"DisplayName\":\"Eva\",\"UPN\":\"eva@x.example\",\"Password\":\"Secret1!\"}");
                // A group made for the sub-OU is expected under "OU=Groups,OU=Audit,".
                var group = ServersAreaTests.Send(HttpMethod.Post, "active-directory/groups", "{\"OrganizationId\":" + subOu + ",\"SystemName\":\"auditors\",\"Email\":\"auditors@x.example\"}");
                // A sub-OU of the sub-OU: "Field" is expected at "OU=Field,OU=Audit," plus the
                // organization's OuPath, as a child row of Audit.
                var nested = ServersAreaTests.Send(HttpMethod.Post, "organizations/active-directory/sub-ou", "{\"OrganizationId\":" + subOu + ",\"SystemName\":\"Field\"}");
                var subOuObjects = ServersAreaTests.Body(ServersAreaTests.Send(HttpMethod.Get, "active-directory/organizations/" + subOu + "/objects"))["OrganizationObjects"].Select(x => (string)x["DistinguishedName"]);

                Assert.Equal("CN=ivo,OU=Audit," + organization.OuPath, read.DistinguishedName);
                Assert.True(read.IsEnabled);
                Assert.False(disabled.IsEnabled);
                Assert.Equal(HttpStatusCode.NotFound, gone.StatusCode);
                Assert.DoesNotContain(user.DistinguishedName, listed.Select(x => (string)x["DistinguishedName"]));
                Assert.Equal(HttpStatusCode.Created, own.StatusCode);
                Assert.Equal(HttpStatusCode.Created, group.StatusCode);
                Assert.Equal(HttpStatusCode.Created, nested.StatusCode);
                Assert.Contains("CN=eva,OU=Users,OU=Audit," + organization.OuPath, subOuObjects);
                Assert.Contains("CN=auditors,OU=Groups,OU=Audit," + organization.OuPath, subOuObjects);
                // Reads the children of the sub-OU from the database and requires one with the
                // nested path.
                Assert.Contains(new UnitOfWork().Repository<Organization>().Where(x => x.ParentId == subOu).ToList(), x => x.OuPath == "OU=Field,OU=Audit," + organization.OuPath);
            }
            finally
            {
                // Direct children of the organization are deleted before the organization itself.
                foreach (var sub in new UnitOfWork().Repository<Organization>().Where(x => x.ParentId == organization.OrganizationId).ToList())
                    organizations.DeleteActiveDirectoryOrganization(sub.Id, host);
                organizations.DeleteActiveDirectoryOrganization(organization.OrganizationId, host);
                SkypeTests.RemoveRole(roleId);
            }
        }

        /// <summary>
        /// Runs the job on a new Active Directory organization (its name and id) that holds a sub-OU (its id), made
        /// through the API on a directory role of their own; the organizations and the role are removed after.
        /// </summary>
        internal static void WithSubOu(string prefix, Action<string, int, int> job)
        {
            // Only the role is seeded here; the organization and sub-OU are created through the
            // API.
            int roleId;
            using (var scope = new UnitOfWorkScope())
            {
                roleId = DirectoryRole(new UnitOfWork());
                scope.Complete();
            }
            // For example, prefix "sy" gives "sy" followed by 8 hex digits.
            var name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Creates the organization with a POST and casts OrganizationId from the response body
            // to an int.
            var org = (int)ServersAreaTests.Body(ServersAreaTests.Send(HttpMethod.Post, "organizations/active-directory", "{\"SystemName\":\"" + name + "\",\"ServerRoleId\":" + roleId + "}"))["OrganizationId"];
            try
            {
                // The sub-OU's name is the organization name with "s" appended, and its creation
                // must answer Created before the job runs.
                Assert.Equal(HttpStatusCode.Created, ServersAreaTests.Send(HttpMethod.Post, "organizations/active-directory/sub-ou", "{\"OrganizationId\":" + org + ",\"SystemName\":\"" + name + "s\"}").StatusCode);
                // The job receives the organization name, its id and the id of its first child
                // row, which is the sub-OU just made.
                job(name, org, new UnitOfWork().Repository<Organization>().First(x => x.ParentId == org).Id);
            }
            finally
            {
                // Child ids are listed first and the organization's id is appended last, so
                // children are deleted before their parent.
                foreach (var id in new UnitOfWork().Repository<Organization>().Where(x => x.ParentId == org).Select(x => x.Id).ToList().Concat(new[] { org }))
                    ServersAreaTests.Send(HttpMethod.Delete, "organizations/" + id + "/active-directory");
                // The role is handed to SkypeTests.RemoveRole after the organizations have been
                // deleted.
                SkypeTests.RemoveRole(roleId);
            }
        }

        [Fact]
        public void Sub_OU_sync_counts_its_own_objects_and_records_its_sync_date()
        {
            WithSubOu("sy", (name, org, sub) =>
            {
                // One user goes to the organization itself (ada) and two go to the sub-OU (eva,
                // ivo).
                foreach (var (owner, user) in new[] { (org, "ada"), (sub, "eva"), (sub, "ivo") })
                    ServersAreaTests.Send(HttpMethod.Post, "active-directory/organizations/" + owner + "/users", "{\"SystemName\":\"" + user + "\",\"DisplayName\":\"User\",\"UPN\":\"" + user + "@" + name + ".example\",\"Password\":\"Secret1!\"}");
                // A single group, "staff", is made in the sub-OU.
                ServersAreaTests.Send(HttpMethod.Post, "active-directory/groups", "{\"OrganizationId\":" + sub + ",\"SystemName\":\"staff\",\"Email\":\"staff@x.example\"}");

                // The sub-OU is synchronized before the top organization.
                var synced = ServersAreaTests.Send(HttpMethod.Put, "organizations/" + sub + "/trigger-sync");
                var top = ServersAreaTests.Send(HttpMethod.Put, "organizations/" + org + "/trigger-sync");

                Assert.Equal(HttpStatusCode.OK, synced.StatusCode);
                // The sub-OU counts only its own objects: eva and ivo make 2 users, staff makes 1
                // group, and there are no contacts.
                Assert.Equal("Organization synchronized: 2 users, 1 groups, 0 contacts", (string)ServersAreaTests.Body(synced));
                // Synchronizing the sub-OU stores a last-sync date on its row.
                Assert.NotNull(new UnitOfWork().Repository<Organization>().First(x => x.Id == sub).UTCLastSyncedDate);
                // The top organization's count includes the sub-OU's objects: ada, eva and ivo
                // make 3 users, with the same 1 group.
                Assert.Equal("Organization synchronized: 3 users, 1 groups, 0 contacts", (string)ServersAreaTests.Body(top));
                // An id that matches no organization, int.MaxValue, must give NotFound.
                Assert.Equal(HttpStatusCode.NotFound, ServersAreaTests.Send(HttpMethod.Put, "organizations/" + int.MaxValue + "/trigger-sync").StatusCode);
            });
        }

        [Fact]
        public void SharePoint_site_gets_a_group_with_its_owner_as_member()
        {
            Assert.NotNull(ApiStartTests.Client);
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var name = "sp" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int roleId, serverId, host;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                serverId = uow.Repository<Server>().Add(new Server { Name = "sp-" + name, Ip = "127.0.0.15" }).Id;
                roleId = uow.Repository<ServerRole>().Add(new ServerRole { Name = ServerRoleNames.SharePoint }).Id;
                uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = serverId, ServerRoleId = roleId, Settings = "<SharepointServerRole />" });
                host = uow.Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
                scope.Complete();
            }
            // Local helper that sends a request with Basic authorization as "host" and the token.
            // A null json sends no content, which the GETs and DELETEs use.
            HttpResponseMessage Send(HttpMethod method, string url, string json)
            {
                var request = new HttpRequestMessage(method, url) { Content = json == null ? null : new StringContent(json, Encoding.UTF8, "application/json") };
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + token)));
                return ApiStartTests.Send(request);
            }
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            {
                var organizations = lifetime.Resolve<IOrganizationTransaction>();
                // The SharePoint organization is created directly through the transaction, owned
                // by host.
                var organization = organizations.SaveSharePointOrganization(new SharePointOrganizationDto { SystemName = name, ServerRoleId = roleId }, host);
                try
                {
                    var site = Send(HttpMethod.Post, "sharepoint/sites", "{\"OrganizationId\":" + organization.OrganizationId + ",\"SystemName\":\"team\"}");
                    var siteId = (int)JObject.Parse(site.Content.ReadAsStringAsync().Result)["SiteId"];
                    // The same site name in the same organization must answer Conflict.
                    var again = Send(HttpMethod.Post, "sharepoint/sites", "{\"OrganizationId\":" + organization.OrganizationId + ",\"SystemName\":\"team\"}");
                    // Creates the "Editors" group with the "Edit" role; the route below addresses
                    // the group by this name.
                    var group = Send(HttpMethod.Post, "sharepoint/sites/" + siteId + "/groups", "{\"Name\":\"Editors\",\"Roles\":[{\"Name\":\"Edit\"}]}");
                    // Puts the user "host" into the group; the group listing must then show
                    // exactly that one user.
                    var members = Send(HttpMethod.Put, "sharepoint/sites/" + siteId + "/groups/Editors/group-members", "{\"Users\":[\"host\"]}");
                    var groups = Send(HttpMethod.Get, "sharepoint/sites/" + siteId + "/groups", null).Content.ReadAsStringAsync().Result;
                    int stray;
                    // A site row is written straight to the database in its own completed scope,
                    // with a URL unrelated to the site made through the API.
                    using (var scope = new UnitOfWorkScope())
                    {
                        stray = new UnitOfWork().Repository<SharePointSite>().Add(new SharePointSite { OrganizationId = organization.OrganizationId, ServerRoleId = roleId, SiteUrl = "https://gone/sites/" + name, SystemName = "gone" }).Id;
                        scope.Complete();
                    }
                    // After this sync, only the site created through the API is expected to
                    // remain, so the directly written row is gone.
                    var synced = lifetime.Resolve<ISharePointServiceTransaction>().SyncSharePointResources(host, false, organization.OrganizationId);
                    var kept = new UnitOfWork().Repository<SharePointSite>().Where(x => x.OrganizationId == organization.OrganizationId).Select(x => x.Id).ToList();
                    var deleted = Send(HttpMethod.Delete, "sharepoint/sites/" + siteId, null);

                    Assert.Equal(HttpStatusCode.Created, site.StatusCode);
                    Assert.Equal(HttpStatusCode.Conflict, again.StatusCode);
                    Assert.Equal(HttpStatusCode.OK, group.StatusCode);
                    Assert.Equal(HttpStatusCode.OK, members.StatusCode);
                    var editors = JObject.Parse(groups)["Groups"].Single();
                    Assert.Equal("Editors", (string)editors["Name"]);
                    Assert.Equal(new[] { "host" }, editors["Users"].Select(x => (string)x));
                    Assert.True(synced.Success, synced.Message);
                    // The remaining site ids for the organization must be exactly the one created
                    // through the API.
                    Assert.Equal(new[] { siteId }, kept);
                    Assert.Equal(HttpStatusCode.OK, deleted.StatusCode);
                }
                finally
                {
                    // Deletes the organization first, then the setting rows for the role, then the
                    // server and the role, in one completed scope. Settings go before the server
                    // and role rows they point at.
                    organizations.DeleteSharePointOrganization(organization.OrganizationId, host);
                    using (var scope = new UnitOfWorkScope())
                    {
                        var uow = new UnitOfWork();
                        foreach (var setting in uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == roleId).ToList())
                            uow.Repository<ServerRoleSetting>().Delete(setting);
                        uow.Repository<Server>().Delete(uow.Repository<Server>().FirstOrDefault(x => x.Id == serverId));
                        uow.Repository<ServerRole>().Delete(uow.Repository<ServerRole>().FirstOrDefault(x => x.Id == roleId));
                        scope.Complete();
                    }
                }
            }
        }

        [Fact]
        public void SharePoint_site_user_is_added_listed_and_removed_and_an_unknown_one_refused()
        {
            Assert.NotNull(ApiStartTests.Client);
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var name = "spu" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int roleId, serverId, host;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                serverId = uow.Repository<Server>().Add(new Server { Name = "sp-" + name, Ip = "127.0.0.15" }).Id;
                roleId = uow.Repository<ServerRole>().Add(new ServerRole { Name = ServerRoleNames.SharePoint }).Id;
                uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = serverId, ServerRoleId = roleId, Settings = "<SharepointServerRole />" });
                host = uow.Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
                scope.Complete();
            }
            HttpResponseMessage Send(HttpMethod method, string url, string json)
            {
                var request = new HttpRequestMessage(method, url) { Content = json == null ? null : new StringContent(json, Encoding.UTF8, "application/json") };
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + token)));
                return ApiStartTests.Send(request);
            }
            var organizations = AutofacWebApiConfig.Container.Resolve<IOrganizationTransaction>();
            var organization = organizations.SaveSharePointOrganization(new SharePointOrganizationDto { SystemName = name, ServerRoleId = roleId }, host);
            try
            {
                // Creates the site and reads its SiteId in one expression; the status of this
                // request is not checked.
                var siteId = (int)JObject.Parse(Send(HttpMethod.Post, "sharepoint/sites", "{\"OrganizationId\":" + organization.OrganizationId + ",\"SystemName\":\"team\"}").Content.ReadAsStringAsync().Result)["SiteId"];
                // Adds "ann" with the Edit role; the response carries the SharePointUserId used to
                // remove her.
                var added = Send(HttpMethod.Post, "sharepoint/sites/" + siteId + "/users", "{\"LoginName\":\"ann\",\"DisplayName\":\"Ann\",\"Roles\":[{\"Name\":\"Edit\"}]}");
                var userId = (int)JObject.Parse(added.Content.ReadAsStringAsync().Result)["SharePointUserId"];
                var listed = JObject.Parse(Send(HttpMethod.Get, "sharepoint/sites/" + siteId + "/users", null).Content.ReadAsStringAsync().Result);
                // The first removal must succeed. The identical second request targets a user who
                // is no longer there.
                var removed = Send(HttpMethod.Delete, "sharepoint/sites/" + siteId + "/users/" + userId, null);
                var unknown = Send(HttpMethod.Delete, "sharepoint/sites/" + siteId + "/users/" + userId, null);
                // Deletes the site; its response is not checked.
                Send(HttpMethod.Delete, "sharepoint/sites/" + siteId, null);

                Assert.Equal(HttpStatusCode.Created, added.StatusCode);
                var ann = listed["Users"].Single();
                Assert.Equal("Ann", (string)ann["DisplayName"]);
                Assert.Equal("Edit", (string)ann["Roles"].Single()["Name"]);
                Assert.Equal(HttpStatusCode.OK, removed.StatusCode);
                // Removing the already-removed user must answer BadRequest, not NotFound.
                Assert.Equal(HttpStatusCode.BadRequest, unknown.StatusCode);
                // The response body must contain the exact text "BuKullaniciBulunamadi".
                Assert.Contains("BuKullaniciBulunamadi", unknown.Content.ReadAsStringAsync().Result);
            }
            finally
            {
                // Cleanup mirrors the other SharePoint test: organization first, then setting,
                // server and role rows in a completed scope.
                organizations.DeleteSharePointOrganization(organization.OrganizationId, host);
                using (var scope = new UnitOfWorkScope())
                {
                    var uow = new UnitOfWork();
                    foreach (var setting in uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == roleId).ToList())
                        uow.Repository<ServerRoleSetting>().Delete(setting);
                    uow.Repository<Server>().Delete(uow.Repository<Server>().FirstOrDefault(x => x.Id == serverId));
                    uow.Repository<ServerRole>().Delete(uow.Repository<ServerRole>().FirstOrDefault(x => x.Id == roleId));
                    scope.Complete();
                }
            }
        }
    }
}
