/*
 * Drives users, roles, permission categories, custom menus, billing profiles, devices and audit
 * logs through the API pipeline that ApiStartTests.Send runs, mostly signed in as the host. Send
 * serialises an anonymous object to JSON and adds a Basic header of user name and token. Body
 * asserts the expected status, putting the response text in the failure message, then parses what
 * came back. AddCustomer creates a role 7 user and finds its id by user name. QueuedTypes reads a
 * user's queued operation types in id order. Most tests build names from GUIDs so they can run
 * against a database that earlier runs have left rows in.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Autofac;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Users, roles, permissions, menus and the audit log through the API's own pipeline.</summary>
    public class UsersTests
    {
        /// <summary>
        /// Each test instance signs the host in once and reuses the token for all its requests.
        /// </summary>
        private readonly string _token;

        public UsersTests()
        {
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
        }

        /// <summary>
        /// A null body leaves the request without content, while an empty anonymous object sends
        /// {}. JObject.FromObject needs a body that serialises to a JSON object.
        /// </summary>
        internal static HttpResponseMessage Send(HttpMethod method, string url, object body, string userName, string token)
        {
            var request = new HttpRequestMessage(method, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + token)));
            if (body != null)
            {
                request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            }
            return ApiStartTests.Send(request);
        }

        private static JToken Body(HttpResponseMessage response, HttpStatusCode expected)
        {
            // A missing body is read as empty text, and empty text gives a JSON null token, so
            // responses without content still pass through.
            var text = response.Content == null ? "" : response.Content.ReadAsStringAsync().Result;
            // The failure message shows both the status and the response text, so an unexpected
            // refusal explains itself.
            Assert.True(response.StatusCode == expected, response.StatusCode + ": " + text);
            return text.Length == 0 ? JValue.CreateNull() : JToken.Parse(text);
        }

        [Fact]
        public void A_custom_menu_item_is_added_listed_updated_and_deleted_and_the_audit_log_lists_the_add()
        {
            var name = "menu-" + Guid.NewGuid().ToString("N");
            // Adding a custom menu answers 200, not 201.
            Body(Send(HttpMethod.Post, "panel-conf/menu-items/custom", new { DisplayName = name, Url = "http://127.0.0.1/x" }, "host", _token), HttpStatusCode.OK);

            // The filter uses the unique display name, so Single finds exactly the item just
            // added.
            var item = Body(Send(HttpMethod.Get, "panel-conf/menu-items/custom?DisplayName=" + name, null, "host", _token), HttpStatusCode.OK)["CustomMenus"].Single();
            var id = (int)item["MenuItemId"];
            Body(Send(HttpMethod.Put, "panel-conf/menu-items/custom/" + id, new { DisplayName = name + "-2", Url = "http://127.0.0.1/y" }, "host", _token), HttpStatusCode.OK);
            Assert.Equal(name + "-2", (string)Body(Send(HttpMethod.Get, "panel-conf/menu-items/custom/" + id, null, "host", _token), HttpStatusCode.OK)["DisplayName"]);
            Body(Send(HttpMethod.Delete, "panel-conf/menu-items/custom/" + id, null, "host", _token), HttpStatusCode.OK);

            // Earlier runs may have left AddCustomMenu entries, so the entry is picked out by this
            // run's name.
            var logs = Body(Send(HttpMethod.Get, "audit-logs?ActionName=AddCustomMenu&PageSize=50", null, "host", _token), HttpStatusCode.OK)["AuditLogs"];
            var log = logs.First(x => (string)x["Name"] == name);
            Assert.Equal("CustomMenu", (string)log["Module"]);
            Assert.Equal("host", (string)log["UserName"]);
            // The response code is reported as the string "200".
            Assert.Equal("200", (string)log["HttpResponseCode"]);
            var detail = Body(Send(HttpMethod.Get, "audit-logs/" + (int)log["AuditLogId"], null, "host", _token), HttpStatusCode.OK);
            Assert.Equal(name, (string)detail["Name"]);
            // The usage holds 30 daily entries. The add made moments ago must be counted in the
            // last of them.
            var daily = Body(Send(HttpMethod.Get, "audit-logs/AddCustomMenu/daily-created", null, "host", _token), HttpStatusCode.OK)["Usage"];
            Assert.Equal(30, daily.Count());
            Assert.True((int)daily.Last()["Count"] >= 1);
        }

        [Fact]
        public void An_audit_log_that_does_not_exist_is_not_found()
        {
            // int.MaxValue serves as an id that no audit log row is expected to reach.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "audit-logs/" + int.MaxValue, null, "host", _token).StatusCode);
        }

        [Fact]
        public void A_role_granted_a_category_through_permission_category_gets_through_ValidateRights()
        {
            // A random id between 1000 and 999999 keys the user, the role's name and the
            // permission-category call. This keeps separate runs apart.
            var roleId = new Random().Next(1000, 1000000);
            User user;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The category is added only when no row of that name exists, so repeated runs do
                // not add copies.
                if (!uow.Repository<PermissionCategory>().Any(c => c.Name == "UserRoles"))
                {
                    uow.Repository<PermissionCategory>().Add(new PermissionCategory { Name = "UserRoles" });
                }
                uow.Repository<UserRole>().Add(new UserRole { Name = "role-" + roleId });
                user = uow.Repository<User>().Add(new User { UserName = "perm-" + Guid.NewGuid().ToString("N"), Password = "secret", RoleId = roleId, IsActive = true, CreatedDate = DateTime.Now });
                scope.Complete();
            }
            var userToken = (string)ApiCoreTests.SignIn(user.UserName, "secret")["Token"];
            // Before the grant, this role's user is refused on user-roles.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "user-roles", null, user.UserName, userToken).StatusCode);

            // The host grants category UserRoles to the role with AllocatedOutput set. The role id
            // appears both in the route and in the body.
            Body(Send(HttpMethod.Put, "permission-category/" + roleId, new { CategoryName = "UserRoles", UserRoleId = roleId, AllocatedOutput = true }, "host", _token), HttpStatusCode.OK);

            var listed = Body(Send(HttpMethod.Get, "permission-category?CategoryName=UserRoles&UserRoleId=" + roleId, null, "host", _token), HttpStatusCode.OK)["PermissionCategories"];
            Assert.True((bool)listed.Single(x => (string)x["CategoryName"] == "UserRoles")["AllocatedOutput"]);
            // The token taken before the grant now gets through, so the grant is seen without
            // signing in again.
            var roles = Body(Send(HttpMethod.Get, "user-roles", null, user.UserName, userToken), HttpStatusCode.OK)["UserRoles"];
            Assert.Contains(roles, x => (string)x["Name"] == "role-" + roleId);
            // The bulk check answers with a flag per category name, here UserRoles: true.
            var bulk = Body(Send(HttpMethod.Put, "permissions/bulk", new { Permissions = new[] { "UserRoles" }, UserId = user.Id }, "host", _token), HttpStatusCode.OK);
            Assert.True((bool)bulk["UserRoles"]);
        }
    

        private int AddCustomer(string name)
        {
            // Creation answers 201 without an id, so the id is found through a GET filtered by the
            // GUID name. Single requires exactly one match.
            Body(Send(HttpMethod.Post, "panel-users", new { UserName = name, Password = "secret1", FullName = "Customer", Email = name + "@localhost.localdomain", RoleId = 7 }, "host", _token), HttpStatusCode.Created);
            return (int)Body(Send(HttpMethod.Get, "panel-users?UserName=" + name, null, "host", _token), HttpStatusCode.OK)["Users"].Single()["UserId"];
        }

        private static int[] QueuedTypes(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Ordering by Id gives the order in which the operations were queued.
                var types = new UnitOfWork().Repository<QueuedOperation>().Where(q => q.UserId == userId).OrderBy(q => q.Id).Select(q => q.OperationTypeId).ToArray();
                scope.Complete();
                return types;
            }
        }

        [Fact]
        public void The_host_creates_lists_and_updates_a_customer_that_signs_in_and_its_state_changes_are_queued_then_carried_out()
        {
            var name = "cust-" + Guid.NewGuid().ToString("N");
            var id = AddCustomer(name);
            Body(Send(HttpMethod.Put, "panel-users/" + id, new { FullName = "Customer Two", Email = name + "@localhost.localdomain", RoleId = 7 }, "host", _token), HttpStatusCode.OK);
            Assert.Equal("Customer Two", (string)Body(Send(HttpMethod.Get, "panel-users/" + id, null, "host", _token), HttpStatusCode.OK)["FullName"]);
            // The new customer signs in with the password it was created with.
            Assert.True((bool)ApiCoreTests.SignIn(name, "secret1")["Success"]);

            // Disable is sent with an empty object and enable with no body; both are accepted.
            Body(Send(HttpMethod.Put, "panel-users/" + id + "/disable", new { }, "host", _token), HttpStatusCode.OK);
            Body(Send(HttpMethod.Put, "panel-users/" + id + "/enable", null, "host", _token), HttpStatusCode.OK);
            Body(Send(HttpMethod.Put, "panel-users/" + id + "/change-password", new { Password = "secret2" }, "host", _token), HttpStatusCode.OK);
            Body(Send(HttpMethod.Delete, "panel-users/" + id, null, "host", _token), HttpStatusCode.OK);
            // Enable queues nothing, so the queue reads ADD_USER, DISABLE_USER,
            // CHANGE_USER_PASSWORD, DELETE_USER for the five calls above.
            Assert.Equal(new[] { OperationTypes.ADD_USER, OperationTypes.DISABLE_USER, OperationTypes.CHANGE_USER_PASSWORD, OperationTypes.DELETE_USER }.Select(t => (int)t), QueuedTypes(id));

            // Resolved from the root container rather than a lifetime scope.
            var services = AutofacWebApiConfig.Container.Resolve<IUserServicesTransaction>();
            // Carrying out the queued disable makes the customer's sign-in fail. AdvancedDelete
            // then removes the user, after which reading it answers BadRequest, not NotFound.
            Assert.True(services.DisableUsers().Success);
            Assert.False((bool)ApiCoreTests.SignIn(name, "secret1")["Success"]);
            Assert.True(services.AdvancedDelete().Success);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Get, "panel-users/" + id, null, "host", _token).StatusCode);
            // Only 20 entries come back, so this run's add and delete must be among them.
            var logs = Body(Send(HttpMethod.Get, "audit-logs?Module=Users&PageSize=20", null, "host", _token), HttpStatusCode.OK)["AuditLogs"];
            Assert.Contains(logs, x => (string)x["ActionName"] == "AddUser" && (string)x["Name"] == name);
            // ActionObjectId holds the deleted user's id.
            Assert.Contains(logs, x => (string)x["ActionName"] == "DeleteUser" && (int)x["ActionObjectId"] == id);
        }

        [Fact]
        public void A_second_user_with_a_taken_login_name_is_refused_and_a_customer_without_the_right_is_refused()
        {
            var name = "cust-" + Guid.NewGuid().ToString("N");
            AddCustomer(name);

            // A repeated login name answers 409 even though the body lacks the other fields.
            var again = Send(HttpMethod.Post, "panel-users", new { UserName = name, Password = "other1" }, "host", _token);
            Assert.Equal(HttpStatusCode.Conflict, again.StatusCode);
            // The user-names check route also answers 409 for a name already in use.
            Assert.Equal(HttpStatusCode.Conflict, Send(HttpMethod.Get, "panel-users/user-names/" + name, null, "host", _token).StatusCode);
            var customerToken = (string)ApiCoreTests.SignIn(name, "secret1")["Token"];
            // The customer's own token is refused on the users list with 401 and a
            // permission-denied message.
            var refused = Send(HttpMethod.Get, "panel-users", null, name, customerToken);
            Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
            Assert.Contains("permission denied", refused.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void A_password_request_mails_a_confirmation_whose_hash_sets_and_mails_a_new_password()
        {
            var name = "cust-" + Guid.NewGuid().ToString("N");
            AddCustomer(name);

            // The password request is sent without an Authorization header.
            Body(ApiStartTests.Send(new HttpRequestMessage(HttpMethod.Get, "panel-users/passwords/" + name + "/request")), HttpStatusCode.OK);
            // The hash is the word after "code: " in the mail that EmailTests.MailTo returns for
            // that address and subject. Groups[1] is empty when nothing matches.
            var hash = Regex.Match(EmailTests.MailTo(name + "@localhost.localdomain", "Password recovery of " + name), @"code: (\w+)").Groups[1].Value;
            // An unknown hash answers BadRequest.
            Assert.Equal(HttpStatusCode.BadRequest, ApiStartTests.Send(new HttpRequestMessage(HttpMethod.Get, "panel-users/passwords/wrong-hash/confirm")).StatusCode);
            Body(ApiStartTests.Send(new HttpRequestMessage(HttpMethod.Get, "panel-users/passwords/" + hash + "/confirm")), HttpStatusCode.OK);

            // Confirming mails a new password, taken from the word after "password is " in a
            // second mail.
            var password = Regex.Match(EmailTests.MailTo(name + "@localhost.localdomain", "Password of " + name + " changed"), @"password is (\w+)").Groups[1].Value;
            // After confirmation the old password fails and the mailed one signs in.
            Assert.False((bool)ApiCoreTests.SignIn(name, "secret1")["Success"]);
            Assert.True((bool)ApiCoreTests.SignIn(name, password)["Success"]);
        }
    

        [Fact]
        public void A_customer_profile_description_and_stats_are_kept()
        {
            var name = "cust-" + Guid.NewGuid().ToString("N");
            var id = AddCustomer(name);
            // The profile is written with EmailPrimary but read back as Email.
            Body(Send(HttpMethod.Put, "panel-users/" + id + "/general-profile", new { FullName = "Profiled", EmailPrimary = name + "@other.localdomain" }, "host", _token), HttpStatusCode.OK);
            Body(Send(HttpMethod.Put, "panel-users/" + id + "/description", new { Description = "vip", DescriptionType = "note" }, "host", _token), HttpStatusCode.OK);

            var user = Body(Send(HttpMethod.Get, "panel-users/" + id + "/general-profile", null, "host", _token), HttpStatusCode.OK);
            Assert.Equal("Profiled", (string)user["FullName"]);
            Assert.Equal(name + "@other.localdomain", (string)user["Email"]);
            Assert.Equal("vip", (string)user["Description"]);
            var other = "cust-" + Guid.NewGuid().ToString("N");
            AddCustomer(other);
            // Setting another customer's email answers 409.
            var taken = Send(HttpMethod.Put, "panel-users/" + id + "/general-profile", new { FullName = "Again", EmailPrimary = other + "@localhost.localdomain" }, "host", _token);
            Assert.Equal(HttpStatusCode.Conflict, taken.StatusCode);

            string roleName;
            int customers;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Falls back to the label "Role 7" when no UserRole row 7 exists.
                roleName = uow.Repository<UserRole>().Where(r => r.Id == 7).Select(r => r.Name).FirstOrDefault() ?? "Role 7";
                // Excludes hosts; IsHost != true also counts users whose IsHost is null.
                customers = uow.Repository<User>().Count(u => u.RoleId == 7 && u.IsHost != true);
                scope.Complete();
            }
            var stats = Body(Send(HttpMethod.Get, "panel-users/summary/Users", null, "host", _token), HttpStatusCode.OK)["Stats"];
            // The stats entry for that role's name must equal the count taken straight from the
            // table.
            Assert.Equal(customers, (int)stats.Single(x => (string)x["RoleName"] == roleName)["Count"]);
        }

        [Fact]
        public void Billing_profiles_are_added_made_default_deactivated_and_deleted()
        {
            // Profiles are posted without a user id and answer 201 with their new id.
            var first = Body(Send(HttpMethod.Post, "panel-users/billing-profiles", new { UserName = "Billing One", City = "Cape Town" }, "host", _token), HttpStatusCode.Created);
            var second = Body(Send(HttpMethod.Post, "panel-users/billing-profiles", new { UserName = "Billing Two" }, "host", _token), HttpStatusCode.Created);
            var secondId = (int)second["BillingProfileId"];

            Body(Send(HttpMethod.Put, "panel-users/billing-profiles/" + secondId + "/default", null, "host", _token), HttpStatusCode.OK);
            Body(Send(HttpMethod.Put, "panel-users/billing-profiles/" + (int)first["BillingProfileId"] + "/deactivate", null, "host", _token), HttpStatusCode.OK);
            // The test expects PageSize 0 to return every profile, so the single-default check
            // covers them all.
            var profiles = Body(Send(HttpMethod.Get, "panel-users/billing-profiles?PageSize=0", null, "host", _token), HttpStatusCode.OK)["BillingProfiles"];
            Assert.True((bool)profiles.Single(x => (int)x["BillingProfileId"] == secondId)["IsDefault"]);
            Assert.False((bool)profiles.Single(x => (int)x["BillingProfileId"] == (int)first["BillingProfileId"])["IsActive"]);
            // Making the second profile default leaves exactly one default among all profiles.
            Assert.Equal(1, profiles.Count(x => (bool)x["IsDefault"]));

            foreach (var id in new[] { (int)first["BillingProfileId"], secondId })
            {
                Body(Send(HttpMethod.Delete, "panel-users/billing-profiles/" + id, null, "host", _token), HttpStatusCode.OK);
            }
            // After deletion, reading a profile answers 404.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "panel-users/billing-profiles/" + secondId, null, "host", _token).StatusCode);
        }

        [Fact]
        public void A_device_signs_in_is_listed_and_removed()
        {
            var device = "dev-" + Guid.NewGuid().ToString("N");
            // Device sign-in takes its values from the query string and sends no body.
            Body(Send(HttpMethod.Put, "panel-users/device-signin?DeviceId=" + device + "&DeviceTypeCode=android", null, "host", _token), HttpStatusCode.OK);
            var devices = Body(Send(HttpMethod.Get, "panel-users/user-devices", null, "host", _token), HttpStatusCode.OK)["UserDevices"];
            Assert.Equal("android", (string)devices.Single(x => (string)x["DeviceId"] == device)["DeviceTypeCode"]);

            // The delete uses the lower-case key deviceId, which the route must accept.
            Body(Send(HttpMethod.Delete, "panel-users/device-signin?deviceId=" + device, null, "host", _token), HttpStatusCode.OK);
            Assert.DoesNotContain(Body(Send(HttpMethod.Get, "panel-users/user-devices", null, "host", _token), HttpStatusCode.OK)["UserDevices"], x => (string)x["DeviceId"] == device);
        }

        [Fact]
        public void A_defaulter_set_through_the_billing_config_is_resumed_by_the_billing_cycle()
        {
            var id = AddCustomer("cust-" + Guid.NewGuid().ToString("N"));
            Body(Send(HttpMethod.Put, "panel-users/" + id + "/user-billing-config", new { MaxAllowedDiskQuota = 100, PurchaseLimit = 50, IsDefaulter = true }, "host", _token), HttpStatusCode.OK);
            Assert.True((bool)Body(Send(HttpMethod.Get, "panel-users/" + id + "/billing-detail", null, "host", _token), HttpStatusCode.OK)["IsDefaulter"]);
            // MaxAllowedDiskQuota is read back as KeyResourceMaxDiskSpaceInMb.
            Assert.Equal(100, (int)Body(Send(HttpMethod.Get, "panel-users/" + id + "/user-billing-config", null, "host", _token), HttpStatusCode.OK)["KeyResourceMaxDiskSpaceInMb"]);

            // Resuming the billing cycle clears IsDefaulter and sets IsInBillingCycle.
            Body(Send(HttpMethod.Post, "panel-users/" + id + "/resumebillingcycle", null, "host", _token), HttpStatusCode.OK);
            var detail = Body(Send(HttpMethod.Get, "panel-users/" + id + "/billing-detail", null, "host", _token), HttpStatusCode.OK);
            Assert.False((bool)detail["IsDefaulter"]);
            Assert.True((bool)detail["IsInBillingCycle"]);
        }
    

        [Fact]
        public void Changing_the_ownership_makes_the_caller_the_primary_owner()
        {
            User user;
            using (var scope = new UnitOfWorkScope())
            {
                // OwnerId starts at int.MaxValue, so the assertion can only pass if the owner
                // really changed.
                user = new UnitOfWork().Repository<User>().Add(new User { UserName = "owned-" + Guid.NewGuid().ToString("N"), Password = "secret", RoleId = 7, OwnerId = int.MaxValue, IsActive = true, CreatedDate = DateTime.Now });
                scope.Complete();
            }

            // Sent without a body, so the caller alone decides the new owner.
            var changed = Body(Send(HttpMethod.Put, "panel-users/" + user.Id + "/change-ownership", null, "host", _token), HttpStatusCode.OK);

            // The host's UserId, taken from a fresh sign-in, must now be the user's
            // PrimaryOwnerId.
            Assert.Equal((int)ApiCoreTests.SignIn("host", "host-password")["UserId"], (int)changed["PrimaryOwnerId"]);
        }
    }
}
