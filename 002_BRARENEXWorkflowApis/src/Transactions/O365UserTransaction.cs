/*
 * Manages Office 365 users in two places: the tenant, reached through Office365Tenant with this
 * instance's Endpoints, and the O365User rows that record each user by its user principal name.
 * Changes go to the tenant first and are checked, so a refused tenant call ends the request before
 * any row is written. Licences are handled one SKU at a time by Licenses, where the create, assign
 * and remove paths all end. Reads join the rows with the tenant's objects to fill in profile
 * fields and licences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Helper;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The users of the Office 365 organizations: an O365User row names the user, and the tenant
    /// keeps it (by its user principal name) with its profile and licences. A refused change is
    /// thrown as the request's answer (SkypeServerCommunication.Check).
    /// </summary>
    public class O365UserTransaction : TransactionBase, IO365UserTransaction
    {
        /// <summary>
        /// Message of the 404 given when no O365User row has the id.
        /// </summary>
        public const string UserNotFound = "Office 365 user not found";
        /// <summary>
        /// Object kind used for every tenant call about the user itself; licences and mailboxes use
        /// their own kinds.
        /// </summary>
        private const string Kind = Office365Kinds.User;

        /// <summary>The SKUs in the order of the licence counts of O365UserLicencesDto.</summary>
        public static readonly string[] Skus =
        {
            "ExchangeArchiving", "ExchangeOnline", "ExchangeOnlineKiosk", "ExchangeOnlinePlan2", "PowerBi", "PowerBiPro",
            "Project1E", "Project3E", "Project5E", "ProjectClient", "ProjectOnlineWithProject", "ProjectOnlineWithSharepoint",
            "SharepointEnterpriseK1", "SharepointOnlineServer", "SharepointOnlineStandard", "SkypeOnline", "SkypeForBusinessPlan1",
            "SkypeForBusinessPlan2", "SkypeForBusinessPlan3", "SkypeForBusinessPlan2ZHub", "Stream", "VisioProPlanTwo", "ProjectOnline"
        };

        /// <summary>
        /// Passed to every tenant call. No member here assigns it, so whoever creates the instance
        /// sets it before calling any method that reaches the tenant.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public O365UserTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        private static O365User Row(int o365UserId) => new UnitOfWork().Repository<O365User>().FirstOrDefault(x => x.Id == o365UserId);

        /// <summary>
        /// UserName also serves as the user principal name and email address, since it is stored as
        /// the UPN. Profile fields come from the tenant object's properties and stay null without
        /// one; licences come from its Licenses values.
        /// </summary>
        private O365UserDto ToDto(O365User row, Office365ObjectPDto item) => new O365UserDto
        {
            O365UserId = row.Id, OrganizationId = row.OrganizationId, UserName = row.UserName, UserPrincipalName = row.UserName, EmailAddress = row.UserName,
            DisplayName = row.DisplayName, FirstName = row.FirstName, LastName = row.LastName, UsageLocation = item?.Property("UsageLocation"),
            Country = item?.Property("Country"), City = item?.Property("City"), PhoneNumber = item?.Property("PhoneNumber"),
            SelectedSubscriptions = item.Values("Licenses").Select(x => new UserLicenseDto { ResourceName = x }).ToList()
        };

        /// <summary>The user's row and its organization; 404 when there is none.</summary>
        private static (O365User, Organization) Find365User(int o365UserId)
        {
            var row = Row(o365UserId);
            if (row == null)
            {
                // Check throws the 404 as the answer, so row is never null past this point.
                SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, UserNotFound));
            }
            // The organization is looked up by the row's OrganizationId through Find, brought in
            // by the static import of OrganizationDirectory.
            return (row, Find(row.OrganizationId));
        }

        public List<string> GetO365UserLicenses(int? exchangeArchiving, int? exchangeOnline, int? exchangeOnlineKiosk, int? exchangeOnlinePlan2, int? powerBi, int? powerBiPro, int? project1E, int? project3E, int? project5E, int? projectClient, int? projectOnlineWithProject, int? projectOnlineWithSharepoint, int? sharepointEnterpriseK1, int? sharepointOnlineServer, int? sharepointOnlineStandard, int? skypeOnline, int? skypeForBusinessPlan1, int? skypeForBusinessPlan2, int? skypeForBusinessPlan3, int? skypeForBusinessPlan2ZHub, int? stream, int? visioProPlanTwo, int? projectOnline)
        {
            // The counts are laid out in Skus order, so index i of one array matches index i of
            // the other.
            var counts = new[] { exchangeArchiving, exchangeOnline, exchangeOnlineKiosk, exchangeOnlinePlan2, powerBi, powerBiPro, project1E, project3E, project5E, projectClient, projectOnlineWithProject, projectOnlineWithSharepoint, sharepointEnterpriseK1, sharepointOnlineServer, sharepointOnlineStandard, skypeOnline, skypeForBusinessPlan1, skypeForBusinessPlan2, skypeForBusinessPlan3, skypeForBusinessPlan2ZHub, stream, visioProPlanTwo, projectOnline };
            // A SKU is kept when its count is above zero; a null count compares false and is left
            // out. Example: only exchangeOnline = 2 and stream = 1 give ["ExchangeOnline",
            // "Stream"]; the size of a count does not matter beyond being positive.
            return Skus.Where((sku, i) => counts[i] > 0).ToList();
        }

        /// <summary>The request's code: a hash of the licence counts and the caller's address, kept with the user.</summary>
        public string GetGoogleAuthCodeForO365User(int exchangeArchiving, int exchangeOnline, int exchangeOnlineKiosk, int exchangeOnlinePlan2, int powerBi, int powerBiPro, int project1E, int project3E, int project5E, int projectClient, int projectOnlineWithProject, int projectOnlineWithSharepoint, int sharepointEnterpriseK1, int sharepointOnlineServer, int sharepointOnlineStandard, int skypeOnline, int skypeForBusinessPlan1, int skypeForBusinessPlan2, int skypeForBusinessPlan3, int skypeForBusinessPlan2ZHub, int stream, int visioProPlanTwo, int projectOnline, string ipAddress)
        {
            // The text is the 23 counts joined by commas, followed by "@" and the address, so any
            // change to a count or to the address changes the code.
            var text = string.Join(",", exchangeArchiving, exchangeOnline, exchangeOnlineKiosk, exchangeOnlinePlan2, powerBi, powerBiPro, project1E, project3E, project5E, projectClient, projectOnlineWithProject, projectOnlineWithSharepoint, sharepointEnterpriseK1, sharepointOnlineServer, sharepointOnlineStandard, skypeOnline, skypeForBusinessPlan1, skypeForBusinessPlan2, skypeForBusinessPlan3, skypeForBusinessPlan2ZHub, stream, visioProPlanTwo, projectOnline) + "@" + ipAddress;
            using (var sha = SHA256.Create())
            {
                // Each of the 32 SHA-256 bytes becomes two lowercase hex digits, giving a
                // 64-character code; the same counts and address always give the same code.
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>Adds the user to the tenant (or, with replaceIfExists, changes the one there), gives it the licences and records it.</summary>
        public StatusDto AddO365UserLicensesWithSubscriptionIdForOrganization(string firstName, string surname, string displayName, string userName, string password, List<string> licenses, int agentId, string country, string usageLocation, string state, string city, string streetAddress, string postCode, string phoneNumber, string mobilePhone, string faxNumber, int organizationId, string exchangeStorageGuidId, string userPrincipalName, string microsoftOnlineServicesId, bool enablePhoneService, string googleAuthCode, int? subscriptionId, bool replaceIfExists)
        {
            var org = Find(organizationId);
            var upn = !string.IsNullOrEmpty(userPrincipalName) ? userPrincipalName : userName.Contains("@") ? userName : userName + "@" + org?.DefaultDomain;
            var rows = new UnitOfWork().Repository<O365User>();
            // The user is matched within the organization by the derived UPN, the same value that
            // is stored as UserName.
            var row = rows.FirstOrDefault(x => x.OrganizationId == organizationId && x.UserName == upn);
            // An existing user is refused with 409 unless replaceIfExists is set, in which case
            // the tenant object is updated instead of added.
            if (row != null && !replaceIfExists)
            {
                return SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.Conflict, "User " + upn + " already exists"));
            }
            // These properties go to the tenant object only; the row keeps just the names, so
            // Password and RequestCode live on the tenant side alone.
            var properties = new Dictionary<string, string>
            {
                ["DisplayName"] = displayName, ["FirstName"] = firstName, ["LastName"] = surname, ["Password"] = password, ["UsageLocation"] = usageLocation,
                ["Country"] = country, ["State"] = state, ["City"] = city, ["StreetAddress"] = streetAddress, ["PostCode"] = postCode,
                ["PhoneNumber"] = phoneNumber, ["MobilePhone"] = mobilePhone, ["FaxNumber"] = faxNumber, ["EnablePhoneService"] = enablePhoneService.ToString(),
                ["SubscriptionId"] = subscriptionId?.ToString(), ["RequestCode"] = googleAuthCode
            };
            // The tenant call runs before the database write and is checked, so a refused call
            // leaves no row behind.
            SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => row == null
                ? o.AddObject(Office365Tenant.Item(org, Kind, upn, properties))
                : o.UpdateObject(Office365Tenant.Item(org, Kind, upn, properties))));
            using (var scope = new UnitOfWorkScope())
            {
                if (row == null)
                {
                    // A new row gets the UPN as its UserName, which later lookups and tenant calls
                    // use to find the user.
                    row = rows.Add(new O365User { OrganizationId = organizationId, UserName = upn, DisplayName = displayName, FirstName = firstName, LastName = surname });
                }
                else
                {
                    row.DisplayName = displayName;
                    row.FirstName = firstName;
                    row.LastName = surname;
                    // An existing row only has its three name fields refreshed.
                    rows.Update(row);
                }
                scope.Complete();
            }
            // Licences are assigned after the row is saved because Licenses reads the user back by
            // id; an empty list gives Ok with no tenant calls.
            return Licenses(row.Id, licenses, true);
        }

        /// <summary>
        /// Only the id and the licence list reach Licenses, so the user's profile on the tenant is
        /// left as it is.
        /// </summary>
        public StatusDto AddO365ExistingUserLicensesWithSubscriptionIdForOrganization(int o365UserId, string firstName, string surname, string displayName, string userName, string password, List<string> licenses, int agentId, string country, string usageLocation, string state, string city, string streetAddress, string postCode, string phoneNumber, string mobilePhone, string faxNumber, int organizationId, string exchangeStorageGuidId, string userPrincipalName, string microsoftOnlineServicesId, bool enablePhoneService, string googleAuthCode, int? subscriptionId, bool replaceIfExists) =>
            Licenses(o365UserId, licenses, true);

        public StatusDto RemoveO365ExistingUserLicensesWithSubscriptionIdForOrganization(int o365UserId, string firstName, string surname, string displayName, string userName, string password, List<string> licenses, int agentId, string country, string usageLocation, string state, string city, string streetAddress, string postCode, string phoneNumber, string mobilePhone, string faxNumber, int organizationId, string exchangeStorageGuidId, string userPrincipalName, string microsoftOnlineServicesId, bool enablePhoneService, string googleAuthCode, int? subscriptionId, bool replaceIfExists) =>
            Licenses(o365UserId, licenses, false);

        /// <summary>Gives the user (or takes from it) each licence on its tenant.</summary>
        private StatusDto Licenses(int o365UserId, IEnumerable<string> licenses, bool assign)
        {
            var (row, org) = Find365User(o365UserId);
            // A null list is treated as empty.
            foreach (var sku in licenses ?? new List<string>())
            {
                var license = Office365Tenant.Item(org, Office365Kinds.License, row.UserName, new Dictionary<string, string> { ["Sku"] = sku });
                // Each SKU is a separate checked tenant call; when one is refused the request ends
                // there, and the SKUs before it stay applied.
                SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => assign ? o.AssignLicense(license) : o.RemoveLicense(license)));
                // A SKU whose name begins with "Exchange" (four of the Skus) gets a mailbox
                // ensured after it is assigned; removing a licence leaves mailboxes alone.
                if (assign && sku.StartsWith("Exchange"))
                {
                    Office365MailboxTransaction.Ensure(Endpoints, org, row);
                }
            }
            return Ok(new StatusDto());
        }

        public StatusDto DeleteO365User(int o365UserId)
        {
            var (row, org) = Find365User(o365UserId);
            // The user is removed from the tenant first, and a refusal ends the request with the
            // rows untouched.
            SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.RemoveObject(Office365Tenant.Item(org, Kind, row.UserName))));
            var mailboxes = new UnitOfWork().Repository<O365Mailbox>();
            foreach (var mailbox in mailboxes.Where(x => x.O365UserId == row.Id).ToList())
            {
                // Mailbox removals are not checked, so a failure on one stops neither the others
                // nor the deletion of the rows.
                Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.RemoveObject(Office365Tenant.Item(org, Office365Kinds.Mailbox, mailbox.EmailAddress)));
            }
            using (var scope = new UnitOfWorkScope())
            {
                // The mailboxes are queried again inside the scope and deleted there together with
                // the user row, so both deletions are in one completed scope.
                mailboxes.Where(x => x.O365UserId == row.Id).ToList().ForEach(mailboxes.Delete);
                new UnitOfWork().Repository<O365User>().Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        /// <summary>The organization's users, with the licences their tenant gives them; licenceSku keeps those with that licence.</summary>
        public O365UserListDto GetO365Users(int organizationId, string externalOrganizationId, int currentPage, int pageSize, string search, string licenceSku)
        {
            var org = Find(organizationId);
            // Tenant objects are keyed by name ignoring case, so a row's UserName finds its object
            // whatever the casing. With no organization found there are no tenant objects, and
            // each user is built without one.
            var items = (org == null ? new List<Office365ObjectPDto>() : Office365Tenant.List(Endpoints, org, Kind)).ToDictionary(x => x.Name, StringComparer.OrdinalIgnoreCase);
            // An organizationId of 0 takes the users of every organization. The search and licence
            // filters run in memory after the tenant data is joined, since the licences exist only
            // there.
            var users = new UnitOfWork().Repository<O365User>().Where(x => organizationId == 0 || x.OrganizationId == organizationId).OrderBy(x => x.UserName).ToList()
                .Select(x => ToDto(x, items.TryGetValue(x.UserName, out var item) ? item : null))
                .Where(x => string.IsNullOrEmpty(search) || (x.DisplayName + " " + x.UserName).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(x => string.IsNullOrEmpty(licenceSku) || x.SelectedSubscriptions.Any(l => string.Equals(l.ResourceName, licenceSku, StringComparison.OrdinalIgnoreCase)))
                .ToList();
            // Pages count from 1: currentPage 3 with pageSize 10 skips 20 and takes 10, and
            // currentPage 0 or 1 starts at the first user. A pageSize of 0 or less returns every
            // user.
            var page = pageSize > 0 ? users.Skip(pageSize * Math.Max(currentPage - 1, 0)).Take(pageSize).ToList() : users;
            // TotalRecords counts all users that passed the filters, not just the page.
            return Ok(new O365UserListDto { Users = page, TotalRecords = users.Count });
        }

        public O365UserDto O365UsersByO365UserId(int o365UserId)
        {
            var (row, org) = Find365User(o365UserId);
            // Only this user's object is listed from the tenant; when the tenant has none, the
            // profile fields stay null.
            return Ok(ToDto(row, Office365Tenant.List(Endpoints, org, Kind, row.UserName).FirstOrDefault()));
        }

        public StatusDto ChangeO365UserPassword(int o365UserId, string password)
        {
            var (row, org) = Find365User(o365UserId);
            // The update carries only the password property; Check throws a refused change and
            // otherwise returns the status.
            return SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.UpdateObject(Office365Tenant.Item(org, Kind, row.UserName, new Dictionary<string, string> { ["Password"] = password }))));
        }

        /// <summary>
        /// A page size of 0 returns the whole list without paging.
        /// </summary>
        public List<O365UserDto> GetO365UsersWithRolesAndLicenses(int organizationId, int ownerId) => GetO365Users(organizationId, null, 0, 0, null, null).Users;

        #region The first forms of the contract

        public O365UserDto AddO365User(O365UserDto o365User, ServerRoleDto serverRoleDetails)
        {
            // No licences are assigned and replaceIfExists is false, so an existing user gives
            // 409.
            AddO365UserLicensesWithSubscriptionIdForOrganization(o365User.FirstName, o365User.LastName, o365User.DisplayName, o365User.UserName, o365User.Password, new List<string>(), 0, o365User.Country, o365User.UsageLocation, o365User.State, o365User.City, o365User.StreetAddress, o365User.PostCode, o365User.PhoneNumber, o365User.MobilePhone, o365User.FaxNumber, o365User.OrganizationId, null, o365User.UserPrincipalName, null, false, null, null, false);
            // The organization's row with the highest id is taken as the one just added.
            var row = new UnitOfWork().Repository<O365User>().Where(x => x.OrganizationId == o365User.OrganizationId).OrderByDescending(x => x.Id).First();
            return O365UsersByO365UserId(row.Id);
        }

        /// <summary>
        /// UserId finds the row by organization and user name and gives 0 when there is none, which
        /// Licenses reports as 404 through Find365User.
        /// </summary>
        public StatusDto AddO365UserLicenses(O365UpdateLicenseDto o365User) => Licenses(UserId(o365User), Licences(o365User), true);

        public StatusDto RemoveO365UserLicenses(O365UpdateLicenseDto o365User) => Licenses(UserId(o365User), Licences(o365User), false);

        private static int UserId(O365UpdateLicenseDto o365User) =>
            new UnitOfWork().Repository<O365User>().FirstOrDefault(x => x.OrganizationId == o365User.OrganizationId && x.UserName == o365User.UserName)?.Id ?? 0;

        /// <summary>
        /// The DTO's counts are passed in Skus order and reduced to the names of the SKUs whose
        /// count is above zero.
        /// </summary>
        private List<string> Licences(O365UserLicencesDto l) => GetO365UserLicenses(l.ExchangeArchivingLicences, l.ExchangeOnlineLicences, l.ExchangeOnlineKioskLicences, l.ExchangeOnlinePlan2Licences, l.PowerBiLicences, l.PowerBiProLicences, l.Project1ELicences, l.Project3ELicences, l.Project5ELicences, l.ProjectClientLicences, l.ProjectOnlineWithProjectLicences, l.ProjectOnlineWithSharepointLicences, l.SharepointEnterpriseK1Licences, l.SharepointOnlineServerLicences, l.SharepointOnlineStandardLicences, l.SkypeOnlineLicences, l.SkypeForBusinessPlan1Licences, l.SkypeForBusinessPlan2Licences, l.SkypeForBusinessPlan3Licences, l.SkypeForBusinessPlan2ZHubLicences, l.StreamLicences, l.VisioProPlanTwoLicences, l.ProjectOnlineLicences);

        /// <summary>
        /// Organization id 0 makes GetO365Users search across all organizations.
        /// </summary>
        public O365UserListDto GetAllO365Users(O365UserSearchDto userSearch) => GetO365Users(0, userSearch.ExternalOrganizationId, userSearch.CurrentPage, userSearch.PageSize, userSearch.Search, userSearch.LicenceSku);

        public O365UserDto GetO365UserDetails(int o365UserId, int getSubscriptions = 0) => O365UsersByO365UserId(o365UserId);

        public StatusDto DeleteO365User(O365UserDto o365User) => DeleteO365User(o365User.O365UserId);

        public StatusDto ChangeO365UserPassword(Office365UserPasswordDto office365UserPasswordDto) =>
            Fail(new StatusDto(), HttpStatusCode.BadRequest, "no user named");

        #endregion
    }
}
