/*
 * Drives the web front end's Office 365 subscription, user and mail-contact controllers in process
 * and checks what they show and what they send, while a fake stands in front of the API and
 * answers a fixed set of routes. xUnit builds a new instance of this class for each test and
 * disposes it afterwards, so every test gets its own Office365Page and FakeApi. Each page helper
 * builds a signed-in controller, invokes one action, and reduces the view model or redirect to a
 * short string the tests compare. The fake records requests and bodies, so a test can read back
 * what a form post sent.
 */
using System;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Office365;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's Office 365 pages through their controllers and service clients, against the
    /// API's office365/... routes (WebPageHarness).
    /// </summary>
    public class Office365WebTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the page already exists when the
        /// constructor hands it to FakeApi.
        /// </summary>
        private readonly Office365Page _page = WebPage.Create<Office365Page>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: the mail contacts of organization 5, and adding one.</summary>
        public Office365WebTests()
        {
            // The route given to this function is the method and the path, e.g. "GET
            // /office365/5/subscriptions", and it is compared without its query string: the
            // mail-contact test expects Ann to be listed, yet the recorded request carries
            // "?OrganizationId=5". Only organization 5 and subscription 2 are answered, so the
            // page helpers fix those ids. The suspend route answers 400 with Success false for the
            // refusal test. Every route not listed gets null from the last branch; the cast there
            // gives the whole conditional chain the type (int, string)?.
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /office365/5/subscriptions" ? (200, "[{\"SubscriptionId\":2,\"OrganizationId\":5,\"OfferName\":\"E3\",\"Quantity\":3,\"IsActive\":true,\"IsPaid\":false}]")
                : route == "POST /office365/5/subscriptions" ? (200, "")
                : route == "GET /office365/subscriptions/2" ? (200, "{\"SubscriptionId\":2,\"OrganizationId\":5,\"OfferName\":\"E3\",\"IsActive\":true}")
                : route == "PUT /office365/subscriptions/2/suspend" ? (400, "{\"Success\":false,\"Message\":\"The partner center refused\"}")
                : route == "GET /office365/organizations/5/users" ? (200, "{\"Users\":[{\"O365UserId\":9,\"DisplayName\":\"Carl\",\"UserName\":\"carl\",\"EmailAddress\":\"carl@tenant.example\"}],\"TotalRecords\":1}")
                : route == "POST /office365/organizations/5/users" ? (200, "")
                : route == "GET /office365/mail-contacts" ? (200, "{\"MailContacts\":[{\"MailContactId\":3,\"OrganizationId\":5,\"DisplayName\":\"Ann\",\"ExternalEmailAddress\":\"ann@example.org\"}],\"TotalRecords\":1}")
                : route != "POST /office365/mail-contacts" ? ((int, string)?)null
                : (200, "{\"MailContactId\":4,\"OrganizationId\":5,\"DisplayName\":\"Bob\",\"Success\":true}"));
        }

        /// <summary>
        /// Runs after every test, because xUnit disposes each test's instance.
        /// </summary>
        public void Dispose() => _api.Dispose();

        /// <summary>
        /// Page object for the tests. Each public method performs one user action and flattens the
        /// result into text, so the assertions compare strings.
        /// </summary>
        public class Office365Page : WebPage
        {
            /// <summary>
            /// Every call builds a new controller wrapped by SignedIn, so no controller state
            /// carries from one action to the next. Subscriptions and Users below work the same
            /// way.
            /// </summary>
            private Office365MailContactController MailContacts() => SignedIn(new Office365MailContactController(), ajax: false);

            private Office365SubscriptionsController Subscriptions() => SignedIn(new Office365SubscriptionsController(), ajax: false);

            /// <summary>The subscriptions the list partial shows, as "offer quantity paid" lines.</summary>
            public string ListedSubscriptions(int organizationId)
            {
                // The list action's Model must be exactly a List<Office365SubscriptionModel>, or
                // this cast throws. With the fake's one subscription the result is "E3 3 False",
                // because the bool IsPaid prints as "False".
                var model = (System.Collections.Generic.List<Office365SubscriptionModel>)Subscriptions().ListSubscriptions(new Office365SubscriptionSearchModel { OrganizationId = organizationId }).Model;
                return string.Join("\n", model.ConvertAll(x => x.OfferName + " " + x.Quantity + " " + x.IsPaid));
            }

            /// <summary>Posts the add-subscription form for one offer; gives the action it redirects to.</summary>
            public string AddSubscription(int offerId, int quantity)
            {
                // Organization 5 is fixed because the fake answers POST only on
                // /office365/5/subscriptions. A form for any other organization would get no
                // answer.
                var model = new SubscriptionsModel { OrganizationId = 5 };
                // DesiredQuantity is the form's field. The test checks that it reaches the API
                // under the name Quantity.
                model.Subscriptions.Add(new SubscriptionModel { OfferId = offerId, DesiredQuantity = quantity });
                // A redirect is the only result expected here. A view result would make the cast
                // throw InvalidCastException.
                return (string)((RedirectToRouteResult)Subscriptions().AddSubscription(model)).RouteValues["action"];
            }

            /// <summary>Follows the suspend or resume link; gives the action and organization it redirects to.</summary>
            public string ChangeActivation(int subscriptionId, bool activate)
            {
                // With activate false this follows the suspend link, which the fake refuses with
                // 400. The action is still expected to return a redirect.
                var result = (RedirectToRouteResult)Subscriptions().ChangeActivationStatus(subscriptionId, activate);
                // The two route values are joined with a space, e.g. "Index 5".
                return result.RouteValues["action"] + " " + result.RouteValues["organizationId"];
            }

            private Office365UserController Users() => SignedIn(new Office365UserController(), ajax: false);

            /// <summary>The users the list partial shows, as "name address" lines.</summary>
            public string ListedUsers(int organizationId)
            {
                var model = (Office365UserSearchModel)Users().ListUsers(new Office365UserSearchModel { Office365OrganizationId = organizationId }).Model;
                return string.Join("\n", model.Users.ConvertAll(x => x.DisplayName + " " + x.EmailAddress));
            }

            /// <summary>Posts the add-user form with one Exchange Online licence; gives the action it redirects to.</summary>
            public string AddUser(string name)
            {
                // Only ExchangeOnlineLicences is set on the form. The user test expects
                // StreamLicences to reach the API as 0.
                var result = (RedirectToRouteResult)Users().AddOffice365User(new Office365UserModel { OrganizationId = 5, DisplayName = name, UserName = name, ExchangeOnlineLicences = 1 });
                return (string)result.RouteValues["action"];
            }

            /// <summary>The contacts the list partial shows, as "name address" lines.</summary>
            public string ListedMailContacts(int organizationId)
            {
                var model = (Office365MailContactsModel)MailContacts().ListMailContacts(new Office365MailContactSearchModel { OrganizationId = organizationId }).Model;
                return string.Join("\n", model.MailContacts.ConvertAll(x => x.DisplayName + " " + x.ExternalEmailAddress));
            }

            /// <summary>Posts the add form; gives the action and contact it redirects to.</summary>
            public string AddMailContact(string name, string address)
            {
                // The fake answers this POST with MailContactId 4, and the redirect is expected to
                // carry that id.
                var result = (RedirectToRouteResult)MailContacts().AddMailContact(new Office365MailContactModel { OrganizationId = 5, DisplayName = name, ExternalEmailAddress = address });
                return result.RouteValues["action"] + " " + result.RouteValues["mailContactId"];
            }
        }

        [Fact]
        public void The_subscriptions_page_lists_the_organizations_subscriptions_unpaid_and_orders_one()
        {
            // The fake holds one subscription for organization 5: offer E3, quantity 3, unpaid.
            Assert.Equal("E3 3 False", _page.ListedSubscriptions(5));

            // Offer 7 with quantity 2 is posted, and the page is expected to redirect to Index.
            Assert.Equal("Index", _page.AddSubscription(7, 2));
            // Each test has its own fake, so the first recorded POST body is the one this add
            // sent.
            var sent = JObject.Parse(_api.Bodies("POST")[0]);
            Assert.Equal("7 2", sent["OfferId"] + " " + sent["Quantity"]);
        }

        [Fact]
        public void A_suspension_the_api_refuses_goes_back_to_the_organizations_subscriptions()
        {
            // The API refuses the suspension with 400, yet the page must still redirect to Index.
            // The organization 5 it expects matches the OrganizationId the fake returns for
            // subscription 2.
            Assert.Equal("Index 5", _page.ChangeActivation(2, false));
        }

        [Fact]
        public void The_users_page_lists_the_organizations_users_and_adds_one_with_a_licence()
        {
            // The fake's one user for organization 5.
            Assert.Equal("Carl carl@tenant.example", _page.ListedUsers(5));

            Assert.Equal("Index", _page.AddUser("dora"));
            var sent = JObject.Parse(_api.Bodies("POST")[0]);
            // The sent body must carry the user name, one Exchange Online licence and
            // StreamLicences 0, which the form never set.
            Assert.Equal("dora 1 0", sent["UserName"] + " " + sent["ExchangeOnlineLicences"] + " " + sent["StreamLicences"]);
        }

        [Fact]
        public void The_mail_contacts_page_lists_the_organizations_contacts_and_adds_one()
        {
            Assert.Equal("Ann ann@example.org", _page.ListedMailContacts(5));
            // The list request must pass the organization as the OrganizationId query parameter.
            Assert.Contains(_api.Requests, x => x.StartsWith("GET /office365/mail-contacts?OrganizationId=5"));

            // The redirect goes to the contact's dashboard with id 4, the id taken from the fake's
            // POST answer.
            Assert.Equal("MailContactDashboard 4", _page.AddMailContact("Bob", "bob@example.org"));
            // The external address typed into the form must reach the API unchanged.
            Assert.Equal("bob@example.org", (string)JObject.Parse(_api.Bodies("POST")[0])["ExternalEmailAddress"]);
        }
    }
}
