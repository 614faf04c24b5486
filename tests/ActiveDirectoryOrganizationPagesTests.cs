/*
 * Drives ActiveDirectoryController's actions directly, as a signed-in page would, while a FakeApi
 * answers the API routes they reach and records each request and body. The answerer in the
 * constructor maps a "METHOD /path" route to a status and JSON body, and OrganizationsPage turns
 * each action's view model, ViewBag or JSON into plain text that the facts compare. Each fact then
 * checks both what the page shows and the exact requests and bodies that reached the API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's Active Directory pages through ActiveDirectoryController and its
    /// ActiveDirectoryServiceClient and OrganizationServiceClient, against the API's organizations
    /// and active-directory routes (WebPageHarness).
    /// </summary>
    public class ActiveDirectoryOrganizationPagesTests : IDisposable
    {
        /// <summary>
        /// The page is handed to FakeApi, so that API is the one the page's service clients reach.
        /// </summary>
        private readonly OrganizationsPage _page = WebPage.Create<OrganizationsPage>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: the organizations (acme and its sub-OU Sales), acme's objects, and organization creation (409 for a name in use).</summary>
        public ActiveDirectoryOrganizationPagesTests()
        {
            // A route not listed here, such as the general-profile lookup, gets null, that is no
            // answer from this function. POST /organizations/active-directory is answered by
            // SystemName: "acme" gives 409 and any other name gives 200 with OrganizationId 9.
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /organizations/active-directory" ? (200, "{\"Organizations\":[{\"OrganizationId\":7,\"ParentId\":0,\"SystemName\":\"acme\",\"DisplayName\":\"Acme\",\"OuPath\":\"OU=acme\",\"DefaultDomain\":\"acme.example\",\"OrganizationType\":\"ActiveDirectory\"},"
                                                              + "{\"OrganizationId\":8,\"ParentId\":7,\"SystemName\":\"Sales\",\"DisplayName\":\"Sales\",\"OuPath\":\"OU=Sales,OU=acme\",\"OrganizationType\":\"ActiveDirectory\"}],\"TotalRecords\":2,\"Success\":true}")
                : route == "GET /active-directory/organizations/7/objects" ? (200, "{\"OrganizationObjects\":[{\"Name\":\"jane\",\"DistinguishedName\":\"CN=jane,OU=acme\",\"ObjectType\":\"user\",\"Enabled\":true},"
                                                              + "{\"Name\":\"staff\",\"DistinguishedName\":\"CN=staff,OU=acme\",\"ObjectType\":\"group\"}],\"Success\":true}")
                : route == "GET /organizations/7" ? (200, "{\"OrganizationId\":7,\"ParentId\":0,\"DisplayName\":\"Acme\",\"OrganizationType\":\"ActiveDirectory\",\"OuPath\":\"OU=acme\"}")
                : route == "DELETE /organizations/7/active-directory" ? (200, "{\"Success\":true,\"Message\":\"Deleted\"}")
                : route == "POST /organizations/active-directory/sub-ou" ? (201, "{\"OrganizationId\":7,\"SystemName\":\"north\",\"Code\":\"200\",\"Success\":true}")
                : route == "GET /active-directory/organizations/7/groups/members" ? (302, "{\"Items\":[{\"DistinguishedName\":\"CN=jane,OU=acme\",\"Name\":\"jane\"},{\"DistinguishedName\":\"CN=joe,OU=acme\",\"Name\":\"joe\"}],\"Success\":true}")
                : route == "PUT /active-directory/organizations/7/groups/members" ? (200, "{}")
                : route == "GET /active-directory/organizations/7/objects/memberof" ? (302, "{\"Items\":[{\"DistinguishedName\":\"CN=staff,OU=acme\",\"Name\":\"staff\"},{\"DistinguishedName\":\"CN=sales,OU=acme\",\"Name\":\"sales\"}],\"Success\":true}")
                : route == "PUT /active-directory/organizations/7/objects/memberof" ? (200, "{}")
                : route != "POST /organizations/active-directory" ? ((int, string)?)null
                : (string)JObject.Parse(body)["SystemName"] == "acme" ? (409, "{\"Code\":\"409\",\"Success\":false,\"Message\":\"An organization named acme already exists\"}")
                : (200, "{\"OrganizationId\":9,\"SystemName\":\"globex\",\"Success\":true}"));
        }

        /// <summary>
        /// xUnit makes a new instance for each fact and disposes it afterwards, so each fact starts
        /// with an empty request log.
        /// </summary>
        public void Dispose() => _api.Dispose();

        /// <summary>ActiveDirectoryController's actions in a signed-in session, made in the web domain.</summary>
        public class OrganizationsPage : WebPage
        {
            /// <summary>
            /// Every controller this page makes runs in a session whose UserId is 1.
            /// </summary>
            public OrganizationsPage() => Session["UserId"] = 1;

            /// <summary>The organizations the list partial shows, as "title domain sub-OUs" lines.</summary>
            public string ListedOrganizations()
            {
                // Page 1 of size 10 holds both organizations the API answers.
                var result = SignedIn(new ActiveDirectoryController()).ListOrganizations(new ActiveDirectoryOrganizationSearchModel { PageNo = 1, PageSize = 10 });
                // The list partial's model is a one-item tuple holding the organization list.
                // Acme's HasChildren shows 1, since Sales has ParentId 7, and Sales shows 0. Sales
                // has no DefaultDomain, hence the double space in "Sales  0".
                return string.Join("\n", ((Tuple<List<OrganizationsModel>>)result.Model).Item1.Select(o => o.OrganizationTitle + " " + o.DomainName + " " + o.HasChildren));
            }

            /// <summary>The sub-OUs of the organization, as "title path" lines.</summary>
            public string ListedSubOus(int organizationId)
            {
                var result = SignedIn(new ActiveDirectoryController()).ListSubOus(new ActiveDirectoryOrganizationSearchModel { OrganizationId = organizationId, PageNo = 1, PageSize = 10 });
                // ActiveDirectoryServer carries the sub-OU's OU path, as in "Sales
                // OU=Sales,OU=acme".
                return string.Join("\n", ((Tuple<List<OrganizationsModel>>)result.Model).Item1.Select(o => o.OrganizationTitle + " " + o.ActiveDirectoryServer));
            }

            /// <summary>The objects the organization's object list shows, as "name class" lines.</summary>
            public string ListedObjects(int organizationId)
            {
                var result = SignedIn(new ActiveDirectoryController()).AdObjectsTreeviewRight(organizationId, "Root");
                // ObjectClass comes from the API's ObjectType: jane is a user and staff is a
                // group.
                return string.Join("\n", ((List<ActiveDirectoryListingModel>)result.Model).Select(o => o.Name + " " + o.ObjectClass));
            }

            /// <summary>The members the group's members page shows checked, as their values.</summary>
            public string GroupMembers(int organizationId, string group) =>
                Checked(SignedIn(new ActiveDirectoryController()).GroupMembers(new AdObjectModel { OrganizationId = organizationId, DistinguishedName = group }));

            /// <summary>Saves the members page with those names checked or typed in; gives the answer's Success.</summary>
            public bool SaveGroupMembers(int organizationId, string group, params string[] names) =>
                Saved(SignedIn(new ActiveDirectoryController()).UpdateGroupMembers(new AdObjectModel { OrganizationId = organizationId, DistinguishedName = group }, names.ToList()));

            /// <summary>The groups the object's member-of page shows checked, as their values.</summary>
            public string MemberOf(int organizationId, string distinguishedName) =>
                Checked(SignedIn(new ActiveDirectoryController()).GetObjectDetails(new AdObjectModel { OrganizationId = organizationId, DistinguishedName = distinguishedName }));

            /// <summary>Saves the member-of page with those groups checked or typed in; gives the answer's Success.</summary>
            public bool SaveMemberOf(int organizationId, string distinguishedName, params string[] names) =>
                Saved(SignedIn(new ActiveDirectoryController()).UpdateObjectDetails(new AdObjectModel { OrganizationId = organizationId, DistinguishedName = distinguishedName }, names.ToList()));

            /// <summary>Looks a user's general profile up by name and sub-OU through the users' service client.</summary>
            public void UserProfile(string userName, string subOu) => new BRARENEX.Web.Common.ServiceClients.ActiveDirectoryUsersServiceClient().GetUserGeneralProfile(userName, subOu, true);

            /// <summary>The values a members or member-of page shows checked.</summary>
            private static string Checked(ActionResult page) => string.Join("\n", ((IEnumerable<AyncComboboxDataOptionModel>)((PartialViewResult)page).ViewBag.AssignedValues).Select(x => x.id));

            /// <summary>The Success of a members or member-of page's save.</summary>
            private static bool Saved(ActionResult answer) => (bool)((Dictionary<string, object>)((JsonResult)answer).Data)["Success"];

            /// <summary>Deletes the organization; gives the message the next page shows.</summary>
            public string DeleteOrganization(int organizationId)
            {
                var controller = SignedIn(new ActiveDirectoryController());
                controller.DeleteOrganization(organizationId);
                // The deletion's outcome is read from TempData, where the next page finds it.
                return (string)controller.TempData["ConfirmationMessage"];
            }

            /// <summary>Posts the add form; gives the answer's Success and the message the next page shows.</summary>
            public string AddOrganization(string name, int parentId = 0)
            {
                var controller = SignedIn(new ActiveDirectoryController());
                var answer = (Dictionary<string, object>)((JsonResult)controller.AddOrganization(new ActiveDirectoryOrganizationModel { SystemName = name, DisplayName = name, ParentId = parentId })).Data;
                // FailureMessage is read first, so a failed add shows its error rather than any
                // confirmation.
                return answer["Success"] + " " + (controller.TempData["FailureMessage"] ?? controller.TempData["ConfirmationMessage"]);
            }
        }

        [Fact]
        public void The_add_form_makes_an_organization_given_a_parent_a_sub_ou_of_it()
        {
            // A non-zero parent sends the add to the sub-OU route instead of the plain
            // organizations route.
            Assert.StartsWith("True ", _page.AddOrganization("north", 7));

            Assert.Contains(_api.Requests, r => r.StartsWith("POST /organizations/active-directory/sub-ou "));
            // Single() also proves that the add made exactly one POST.
            var posted = JObject.Parse(_api.Bodies("POST").Single());
            // The parent's id travels as OrganizationId in the sub-OU body.
            Assert.Equal(7, (int)posted["OrganizationId"]);
            Assert.Equal("north", (string)posted["SystemName"]);
        }

        [Fact]
        public void The_group_members_page_lists_the_members_and_its_save_adds_and_removes_them_through_the_api()
        {
            // The members route answers 302 with its items, and the page still shows both members
            // checked.
            Assert.Equal("CN=jane,OU=acme\nCN=joe,OU=acme", _page.GroupMembers(7, "CN=staff,OU=acme"));

            // The empty name and jane, who is already a member, produce no change.
            Assert.True(_page.SaveGroupMembers(7, "CN=staff,OU=acme", "CN=jane,OU=acme", "CN=ann,OU=acme", ""));
            var items = JObject.Parse(_api.Bodies("PUT").Single())["Items"];
            // Only the changes are sent: ann, newly typed in, with IsActive True, and joe, now
            // unchecked, with IsActive False.
            Assert.Equal(new[] { "CN=ann,OU=acme True", "CN=joe,OU=acme False" }, items.Select(x => x["DistinguishedName"] + " " + x["IsActive"]));
        }

        [Fact]
        public void The_member_of_page_lists_the_objects_groups_and_its_save_takes_it_off_those_unchecked_through_the_api()
        {
            // The member-of route also answers 302 with items, and both groups show checked.
            Assert.Equal("CN=staff,OU=acme\nCN=sales,OU=acme", _page.MemberOf(7, "CN=jane,OU=acme"));

            // Keeping only staff checked should unset sales alone, and the empty name is dropped.
            Assert.True(_page.SaveMemberOf(7, "CN=jane,OU=acme", "CN=staff,OU=acme", ""));
            // The distinguished name is URL-encoded in the query ("=" as %3D and "," as %2C) and
            // sent under the parameter DdObjectGudId, with the organization id repeated.
            Assert.Contains("GET /active-directory/organizations/7/objects/memberof?OrganizationId=7&DdObjectGudId=CN%3Djane%2COU%3Dacme ", _api.Requests);

            // This call checks only the request it makes. Its route has no answer in the
            // constructor.
            _page.UserProfile("jane", "OU=R&D,OU=acme");
            // The "&" in "R&D" must reach the API as %26, or the sub-OU would be split at it into
            // another query parameter. The true flag is sent as "True".
            Assert.Contains("GET /ActiveDirectoryUsersControllerGetGeneralProfile?userName=jane&subOu=OU%3DR%26D%2COU%3Dacme&checkProfileExistence=True ", _api.Requests);
            // Single() shows the profile lookup adds no PUT; the only PUT is the member-of save.
            var posted = JObject.Parse(_api.Bodies("PUT").Single());
            Assert.Equal("CN=jane,OU=acme", (string)posted["DistinguishedName"]);
            // Only the unchecked group is sent, marked inactive; staff, still checked, is not
            // listed.
            Assert.Equal(new[] { "CN=sales,OU=acme False" }, posted["Items"].Select(x => x["DistinguishedName"] + " " + x["IsActive"]));
        }

        [Fact]
        public void The_organizations_page_lists_organizations_their_sub_ous_and_objects_and_its_add_form_creates_one_through_the_api()
        {
            // One line per organization, in the order the API lists them.
            Assert.Equal("Acme acme.example 1\nSales  0", _page.ListedOrganizations());
            // Sub-OUs of organization 7 are listed with their OU paths.
            Assert.Equal("Sales OU=Sales,OU=acme", _page.ListedSubOus(7));
            // The objects of organization 7, as name and class.
            Assert.Equal("jane user\nstaff group", _page.ListedObjects(7));

            // globex is not in use, so the 200 answer makes Success True.
            Assert.StartsWith("True ", _page.AddOrganization("globex"));
            // This POST is read before the acme attempt, so exactly one POST body exists at this
            // point.
            var posted = JObject.Parse(_api.Bodies("POST").Single());
            Assert.Equal("globex", (string)posted["SystemName"]);

            // The 409 answer's Message reaches TempData with an "Error: " prefix, and Success is
            // False.
            Assert.Equal("False Error: An organization named acme already exists", _page.AddOrganization("acme"));

            // The DELETE answer's own Message, "Deleted", is not what the page shows; the page
            // shows its own confirmation text.
            Assert.Equal("The organization was deleted.", _page.DeleteOrganization(7));
            // Each request is logged with a trailing space after its path, so the prefix test
            // matches this route exactly.
            Assert.Contains(_api.Requests, r => r.StartsWith("DELETE /organizations/7/active-directory "));
        }
    }
}
