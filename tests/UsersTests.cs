using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Users, roles, permissions, menus and the audit log through the API's own pipeline.</summary>
    public class UsersTests
    {
        private readonly string _token;

        public UsersTests()
        {
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
        }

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
            var text = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == expected, response.StatusCode + ": " + text);
            return JToken.Parse(text);
        }

        [Fact]
        public void A_custom_menu_item_is_added_listed_updated_and_deleted_and_the_audit_log_lists_the_add()
        {
            var name = "menu-" + Guid.NewGuid().ToString("N");
            Body(Send(HttpMethod.Post, "panel-conf/menu-items/custom", new { DisplayName = name, Url = "http://127.0.0.1/x" }, "host", _token), HttpStatusCode.OK);

            var item = Body(Send(HttpMethod.Get, "panel-conf/menu-items/custom?DisplayName=" + name, null, "host", _token), HttpStatusCode.OK)["CustomMenus"].Single();
            var id = (int)item["MenuItemId"];
            Body(Send(HttpMethod.Put, "panel-conf/menu-items/custom/" + id, new { DisplayName = name + "-2", Url = "http://127.0.0.1/y" }, "host", _token), HttpStatusCode.OK);
            Assert.Equal(name + "-2", (string)Body(Send(HttpMethod.Get, "panel-conf/menu-items/custom/" + id, null, "host", _token), HttpStatusCode.OK)["DisplayName"]);
            Body(Send(HttpMethod.Delete, "panel-conf/menu-items/custom/" + id, null, "host", _token), HttpStatusCode.OK);

            var logs = Body(Send(HttpMethod.Get, "audit-logs?ActionName=AddCustomMenu&PageSize=50", null, "host", _token), HttpStatusCode.OK)["AuditLogs"];
            var log = logs.First(x => (string)x["Name"] == name);
            Assert.Equal("CustomMenu", (string)log["Module"]);
            Assert.Equal("host", (string)log["UserName"]);
            Assert.Equal("200", (string)log["HttpResponseCode"]);
            var detail = Body(Send(HttpMethod.Get, "audit-logs/" + (int)log["AuditLogId"], null, "host", _token), HttpStatusCode.OK);
            Assert.Equal(name, (string)detail["Name"]);
            var daily = Body(Send(HttpMethod.Get, "audit-logs/AddCustomMenu/daily-created", null, "host", _token), HttpStatusCode.OK)["Usage"];
            Assert.Equal(30, daily.Count());
            Assert.True((int)daily.Last()["Count"] >= 1);
        }

        [Fact]
        public void An_audit_log_that_does_not_exist_is_not_found()
        {
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "audit-logs/" + int.MaxValue, null, "host", _token).StatusCode);
        }

        [Fact]
        public void A_role_granted_a_category_through_permission_category_gets_through_ValidateRights()
        {
            var roleId = new Random().Next(1000, 1000000);
            User user;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                if (!uow.Repository<PermissionCategory>().Any(c => c.Name == "UserRoles"))
                {
                    uow.Repository<PermissionCategory>().Add(new PermissionCategory { Name = "UserRoles" });
                }
                uow.Repository<UserRole>().Add(new UserRole { Name = "role-" + roleId });
                user = uow.Repository<User>().Add(new User { UserName = "perm-" + Guid.NewGuid().ToString("N"), Password = "secret", RoleId = roleId, IsActive = true, CreatedDate = DateTime.Now });
                scope.Complete();
            }
            var userToken = (string)ApiCoreTests.SignIn(user.UserName, "secret")["Token"];
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "user-roles", null, user.UserName, userToken).StatusCode);

            Body(Send(HttpMethod.Put, "permission-category/" + roleId, new { CategoryName = "UserRoles", UserRoleId = roleId, AllocatedOutput = true }, "host", _token), HttpStatusCode.OK);

            var listed = Body(Send(HttpMethod.Get, "permission-category?CategoryName=UserRoles&UserRoleId=" + roleId, null, "host", _token), HttpStatusCode.OK)["PermissionCategories"];
            Assert.True((bool)listed.Single(x => (string)x["CategoryName"] == "UserRoles")["AllocatedOutput"]);
            var roles = Body(Send(HttpMethod.Get, "user-roles", null, user.UserName, userToken), HttpStatusCode.OK)["UserRoles"];
            Assert.Contains(roles, x => (string)x["Name"] == "role-" + roleId);
            var bulk = Body(Send(HttpMethod.Put, "permissions/bulk", new { Permissions = new[] { "UserRoles" }, UserId = user.Id }, "host", _token), HttpStatusCode.OK);
            Assert.True((bool)bulk["UserRoles"]);
        }
    }
}
