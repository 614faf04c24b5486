/*
 * Runs the web UserController against a FakeApi that answers the panel-users routes from a fixed
 * table, and turns each page's outcome into a short string. Pages comes from WebPage.Create, and
 * every call builds a new controller with user 1 in the session. FakeApi records each request line
 * and body, so tests can check what the controller sent. Setting _refuse makes every route answer
 * 401. xUnit makes a new instance per test, so the recorded requests and _refuse start afresh each
 * time, and Dispose shuts the fake API down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.User;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web users pages through UserController and its clients, against a fake of the API's
    /// panel-users routes (see WebPageHarness): user 5 is "cust5" of the signed-in host (user 1).
    /// </summary>
    public class UsersPagesTests : IDisposable
    {
        private readonly Pages _pages = WebPage.Create<Pages>();
        private readonly FakeApi _api;
        /// <summary>
        /// Read by the handler on every request, so setting it mid-test changes the answers from
        /// the next call on.
        /// </summary>
        private bool _refuse;

        public UsersPagesTests()
        {
            // One user object serves as both the list item and the single read. The controller
            // splits FullName into first and last names, as the List assertion shows.
            const string user = "{\"UserId\":5,\"UserName\":\"cust5\",\"FullName\":\"Ann Lee\",\"Email\":\"ann@example.test\",\"RoleId\":7,\"PrimaryOwnerId\":1,\"Status\":0}";
            _api = new FakeApi(_pages, (route, body) =>
            {
                // Checked before routing, so every route, known or not, answers 401 while refusal
                // is on.
                if (_refuse) return (401, "{\"Message\":\"permission denied\"}");
                switch (route)
                {
                    case "GET /panel-users": return (200, "{\"Users\":[" + user + "],\"TotalRecords\":1}");
                    case "GET /panel-users/5": return (200, user);
                    // Answers 409 when the body carries the taken login name cust5, and 201
                    // otherwise, so one route gives the add test both outcomes.
                    case "POST /panel-users": return body.Contains("\"cust5\"") ? (409, "{\"Message\":\"conflict\"}") : (201, "{}");
                    case "POST /panel-users/billing-profiles": return (201, "{}");
                    case "GET /panel-users/billing-profiles": return (200, "{\"BillingProfiles\":[{\"BillingProfileId\":3,\"UserId\":5,\"UserName\":\"Ann Lee\",\"Email\":\"ann@example.test\",\"IsActive\":true,\"IsDefault\":true}],\"TotalRecords\":1}");
                    // All of these answer 200 with an empty object; tests tell them apart by the
                    // recorded request lines.
                    case "PUT /panel-users/5/change-ownership":
                    case "PUT /panel-users/5":
                    case "PUT /panel-users/5/disable":
                    case "PUT /panel-users/5/enable":
                    case "PUT /panel-users/5/change-password":
                    case "DELETE /panel-users/5": return (200, "{}");
                }
                return null;
            });
        }

        public void Dispose() => _api.Dispose();

        public class Pages : WebPage
        {
            private UserController Controller()
            {
                Session["UserId"] = 1;
                Session["loadPreviousPageFlag"] = "";
                // Every call gets a new controller over the same session values, so nothing held
                // by one controller carries into the next call.
                return SignedIn(new UserController());
            }

            public string List()
            {
                // The cast throws if the action returns a model of another type. The page size and
                // page here are what the test looks for in the request's query string.
                var users = (List<UserModel>)Controller().ListUsers(new UsersSearchModel { PageSize = 50, CurrentPage = 1 }).Model;
                // Yields "id name first/last active". Status 0 from the API comes out as IsActive
                // True.
                return string.Join(",", users.Select(u => u.UserId + " " + u.UserName + " " + u.FirstName + "/" + u.LastName + " " + u.IsActive));
            }

            /// <summary>Posts the add/edit form; the redirect's action, or the view's errors.</summary>
            public string Save(string userName, bool add)
            {
                // A password is set only when adding, so the edit's PUT body carries none.
                // RoleAssignedId "7" reaches the API as RoleId 7.
                var result = Controller().SetUserDetail(new UserModel { IsAddUser = add, UserName = userName, Password = add ? "secret1" : null, FirstName = "Ann", LastName = "Smith", Email = "ann@example.test", RoleAssignedId = "7", CountryId = 710, IsBillingAddressSame = true });
                return Outcome(result);
            }

            public string Call(string job)
            {
                var controller = Controller();
                switch (job)
                {
                    // The second argument picks the route: 0 sends disable, 1 sends enable.
                    case "disable": return Outcome(controller.EnDisableUser(5, 0));
                    case "enable": return Outcome(controller.EnDisableUser(5, 1));
                    case "password": return Outcome(controller.ChangePassword(new UserModel { UserId = 5, UserName = "cust5", Password = "secret2", ConfirmPassword = "secret2" }));
                    // Any job other than the three above deletes user 5.
                    default: return Outcome(controller.DeleteUser(5));
                }
            }

            /// <summary>Posts a billing profile of user 5, then lists the profiles the page shows.</summary>
            public string AddBillingProfile()
            {
                // ReferenceUserId 5 is sent to the API as UserId, as the billing test checks.
                var added = Outcome(Controller().SetBillingProfile(new BillingProfileModel { ReferenceUserId = 5, IsAddRequest = true, CurrentOrgId = 0, BillingCustomerName = "Ann Lee", BillingFirstName = "Ann", BillingLastName = "Lee", Email = "ann@example.test", City = "Cape Town" }));
                // A fresh controller reads the profiles of user 5 from the GET route's fixed
                // answer.
                var listed = (List<BillingProfileModel>)((ViewResult)Controller().BillingProfiles(5)).Model;
                return added + "; " + string.Join(",", listed.Select(p => p.BillingProfileId + " " + p.BillingCustomerName + " " + p.ReferenceUserId + " " + p.IsDefault));
            }

            /// <summary>Opens the host's billing profile and the page its redirect names, as MVC finds it by name: that page's model.</summary>
            public string HostBillingProfile()
            {
                var redirect = (RedirectToRouteResult)Controller().HostBillingProfile();
                // Looks up the controller type by the MVC naming pattern within the web assembly
                // and builds it with its parameterless constructor. If no such type exists,
                // GetType yields null and CreateInstance throws.
                var controller = (Controller)Activator.CreateInstance(typeof(UserController).Assembly.GetType("BRARENEX.Web.Controllers." + redirect.RouteValues["controller"] + "Controller"));
                // GetMethod by name alone throws if the action has overloads. The action is
                // invoked with no arguments on a signed-in controller.
                var page = (ViewResult)controller.GetType().GetMethod((string)redirect.RouteValues["action"]).Invoke(SignedIn(controller), null);
                // Gives the action name and the model's type name, for example "RestrictAccess
                // TemplateModel".
                return redirect.RouteValues["action"] + " " + page.Model.GetType().Name;
            }

            public string ChangeOwnership()
            {
                return Outcome(Controller().ChangeOwnership(new ChangeOwnershipModel { OwnerId = 5, UserName = "cust5" }));
            }

            private static string Outcome(ActionResult result)
            {
                // A redirect yields its action plus " of " and its controller when the route names
                // one, so "UserDashboard of User" differs from "UserDashboard". Any other result
                // must be a ViewResult, whose model-state errors are joined with spaces; other
                // result types fail the cast.
                return result is RedirectToRouteResult redirect ? redirect.RouteValues["action"] + (redirect.RouteValues.ContainsKey("controller") ? " of " + redirect.RouteValues["controller"] : "")
                    : string.Join(" ", ((ViewResult)result).ViewData.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage));
            }
        }

        [Fact]
        public void The_users_page_lists_the_api_users()
        {
            Assert.Equal("5 cust5 Ann/Lee True", _pages.List());
            // Paging reaches the API as query parameters Page and PageSize.
            Assert.Contains(_api.Requests, r => r.StartsWith("GET /panel-users?") && r.Contains("Page=1") && r.Contains("PageSize=50"));
        }

        [Fact]
        public void The_add_user_form_creates_the_user_and_a_taken_login_name_is_refused()
        {
            Assert.Equal("Index of User", _pages.Save("new1", true));
            // Single is taken before the second save, when only the first POST has been recorded.
            Assert.Contains("\"UserName\":\"new1\",\"Password\":\"secret1\",\"FullName\":\"Ann Smith\",\"Email\":\"ann@example.test\",\"RoleId\":7", _api.Bodies("POST").Single());

            // The fake's 409 for cust5 becomes this model-state error, and the view is shown
            // again.
            Assert.Equal("This login name is already in use.", _pages.Save("cust5", true));
        }

        [Fact]
        public void The_edit_form_changes_the_user_of_that_login_name()
        {
            Assert.Equal("Index of User", _pages.Save("cust5", false));
            // The edit PUT carries only name, email and role, with no password or login name.
            Assert.Equal("{\"FullName\":\"Ann Smith\",\"Email\":\"ann@example.test\",\"RoleId\":7}", _api.Bodies("PUT").Single());
        }

        [Fact]
        public void The_user_is_disabled_enabled_given_a_password_and_deleted_through_the_api()
        {
            Assert.Equal("UserDashboard of User", _pages.Call("disable"));
            Assert.Equal("UserDashboard of User", _pages.Call("enable"));
            Assert.Equal("UserDashboard", _pages.Call("password"));
            Assert.Equal("Index", _pages.Call("delete"));
            // Only the first two words of each recorded line, method and path, are compared, so
            // bodies after them are ignored. The order must match the calls above.
            Assert.Equal(new[] { "PUT /panel-users/5/disable", "PUT /panel-users/5/enable", "PUT /panel-users/5/change-password", "DELETE /panel-users/5" },
                _api.Requests.Select(r => string.Join(" ", r.Split(' ').Take(2))));
            // Only Password is sent; the confirmation field stays on the web side.
            Assert.Contains("{\"Password\":\"secret2\"}", _api.Bodies("PUT"));
        }

        [Fact]
        public void A_billing_profile_is_added_to_the_user_and_listed()
        {
            Assert.Equal("BillingProfiles; 3 Ann Lee 5 True", _pages.AddBillingProfile());
            // Fields left unset are sent as null, and the customer name travels as UserName.
            Assert.Contains("{\"UserId\":5,\"UserName\":\"Ann Lee\",\"CompanyName\":null,\"Email\":\"ann@example.test\",\"Address\":null,\"City\":\"Cape Town\"", _api.Bodies("POST").Single());
        }

        [Fact]
        public void The_chosen_user_comes_under_the_signed_in_user()
        {
            Assert.Equal("UserDashboard", _pages.ChangeOwnership());
            Assert.Contains(_api.Requests, r => r.StartsWith("PUT /panel-users/5/change-ownership "));
        }

        [Fact]
        public void The_host_billing_profile_ends_on_the_access_refused_page()
        {
            // The host's billing profile redirects to RestrictAccess, whose page carries a
            // TemplateModel.
            Assert.Equal("RestrictAccess TemplateModel", _pages.HostBillingProfile());
        }

        [Fact]
        public void A_refusal_of_the_api_sends_the_page_to_the_restricted_access_page()
        {
            _refuse = true;
            // With refusal on, both a disable and an add end on the Error controller's
            // RestrictAccess action.
            Assert.Equal("RestrictAccess of Error", _pages.Call("disable"));
            Assert.Equal("RestrictAccess of Error", _pages.Save("new2", true));
        }
    }
}
