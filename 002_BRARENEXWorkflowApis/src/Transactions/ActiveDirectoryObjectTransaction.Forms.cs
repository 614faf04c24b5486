/*
 * Connects the controller's requests to directory work. Objects are named by a recorded row id or
 * a distinguished name, resolved to a recorded row that is not removed, and paired with that row's
 * server endpoint. The request is then handed to the class's directory bodies
 * (AddActiveDirectoryObject, UpdateGroupMembers, GetObjectDetails and others) with that DN and
 * endpoint filled in. Creation runs on the organization's directory endpoint through
 * OrganizationDirectory.Call before a row is recorded. The helpers read and write attributes with
 * DirectoryEntry over LDAP, and apply group membership batch text one group entry at a time. Two
 * static lists, each guarded by its own lock, hold relation and resource-folder pairs in process
 * memory.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Models;
using BRARENEX.Common.Models.ActiveDirectory;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// What the first-commit file lacks: the directory helpers its bodies call (objects found, read
    /// and written through the directory of their server, a membership batch run there), and the
    /// forms in which ActiveDirectoryObjectController calls the transaction: an object made in the
    /// organization's directory and then recorded (CreateActiveDirectoryObject), and the forms by
    /// organization and row, which hand on to the first-commit bodies with the object's server.
    /// </summary>
    public partial class ActiveDirectoryObjectTransaction
    {
        /// <summary>
        /// Separate from the error log passed to the base constructor; ExecuteAdBatch and
        /// AddDoRollBackTask write their info entries here.
        /// </summary>
        private readonly TransactionLog logger = new TransactionLog(nameof(ActiveDirectoryObjectTransaction));

        /// <summary>The SharePoint folders of a server's default share ($DomainName$: the server's domain).</summary>
        private const string SharePointServerSyncFolder = @"SharePointSync\$DomainName$";

        private const string SharePointDefaultFolder = "SharePoint";

        /// <summary>The suffix of the name of a user's resource mailbox.</summary>
        private const string Resource = "_Resource";

        private const string Seperator = ",";

        /// <summary>
        /// The error log and transaction name go to the base class; nothing else is set up here.
        /// </summary>
        public ActiveDirectoryObjectTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Directory helpers

        /// <summary>
        /// The directory helpers of the first commit's Active Directory object transaction: the domain
        /// of a server (its PrincipalContext), the distinguished name of a recorded object.
        /// </summary>
        private static class Helpers
        {
            /// <summary>
            /// Keeps the text before the first dash and appends a colon, so "abc-def" gives "abc:";
            /// a null guid is treated as empty and gives ":".
            /// </summary>
            public static string GuidSplitter(string guid) => (guid ?? "").Split('-')[0] + ":";

            /// <summary>
            /// A domain context bound to the given server; an empty or null container is passed as
            /// null rather than as an empty string.
            /// </summary>
            public static PrincipalContext GetDomainPrincipal(string container, string endpointDns) =>
                new PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Domain, endpointDns, string.IsNullOrEmpty(container) ? null : container);

            /// <summary>
            /// Answers the DN exactly as it is stored on the row.
            /// </summary>
            public static string GetAdObjectDn(ActiveDirectoryObject adObject) => adObject.DistinguishedName;

            /// <summary>The host's domain (dc1.corp.example: corp.example); a plain address is its own.</summary>
            public static string GetFqdnForPowershell(string endpointDns) =>
                System.Net.IPAddress.TryParse(endpointDns, out _) || !endpointDns.Contains(".") ? endpointDns : endpointDns.Substring(endpointDns.IndexOf('.') + 1);

            /// <summary>The object's path on the domain controller.</summary>
            public static string GetAdObjectDnForDomainPrinciple(string dn, string endpointDns) => "LDAP://" + endpointDns + "/" + dn;

            /// <summary>The links of an object: the object itself, by its distinguished name.</summary>
            public static List<AdObjectLink> RetrieveLinks(string dn) => new List<AdObjectLink> { new AdObjectLink { LinkId = dn } };

            /// <summary>The entry of the object on the context's server.</summary>
            public static DirectoryEntry GetRootPathAndParseDns(ref PrincipalContext context, string dn) =>
                new DirectoryEntry("LDAP://" + context.ConnectedServer + "/" + dn);
        }

        /// <summary>
        /// The identity is matched as a distinguished name. The as-cast yields null when nothing
        /// matches, and also when the principal found is not an AuthenticablePrincipal (for example
        /// a group).
        /// </summary>
        private static AuthenticablePrincipal FindPrincipal(PrincipalContext principalContext, string exchangeResourceUPN) =>
            Principal.FindByIdentity(principalContext, IdentityType.DistinguishedName, exchangeResourceUPN) as AuthenticablePrincipal;

        /// <summary>
        /// Matched by distinguished name; null when no user has that DN. GetObjectProfile turns
        /// that null into a KnownException.
        /// </summary>
        private static UserPrincipal FindUser(PrincipalContext principalContext, string userDn) =>
            UserPrincipal.FindByIdentity(principalContext, IdentityType.DistinguishedName, userDn);

        /// <summary>
        /// Reads the attribute's Value from the underlying DirectoryEntry; Convert.ToString turns a
        /// missing (null) value into an empty string.
        /// </summary>
        private static string PullProperty(Principal principal, string propertyName) =>
            Convert.ToString(((DirectoryEntry)principal.GetUnderlyingObject()).Properties[propertyName].Value);

        /// <summary>
        /// Guid.Parse throws on null or malformed text, so callers must pass a well-formed GUID.
        /// </summary>
        private static Guid GetGuidFromString(string value) => Guid.Parse(value);

        /// <summary>Writes the attribute values on the object (on server, when given); a failure is answered, with the directory's message.</summary>
        private static StatusDto EditProperties(object context, string dn, string server, UserInfoValues values, List<UserInfoValues> additionalValues = null)
        {
            // Any failure while binding, writing or committing is caught and returned as a failed
            // status carrying the exception message, so callers check IsSucceed instead of
            // catching.
            try
            {
                var entry = new DirectoryEntry(string.IsNullOrEmpty(server) ? "LDAP://" + dn : Helpers.GetAdObjectDnForDomainPrinciple(dn, server));
                // The single value is written first and the additional ones after it; a null
                // additional list counts as empty, so every write lands in the one CommitChanges
                // below.
                foreach (var value in new[] { values }.Concat(additionalValues ?? new List<UserInfoValues>()))
                {
                    var property = entry.Properties[value.AttributeName];
                    // For a multivalue attribute with WillAdd set, the value is appended only when
                    // no existing value equals it exactly (case-sensitive), so repeating an add
                    // does not duplicate it.
                    if (value.IsMultivalue && value.WillAdd)
                    {
                        if (!property.Cast<object>().Contains(value.Value))
                            property.Add(value.Value);
                    }
                    else
                    {
                        // Any other case replaces the whole attribute, even a multivalue one left
                        // with only this value; a null or empty value sets null, which clears the
                        // attribute.
                        property.Value = string.IsNullOrEmpty(value.Value) ? null : value.Value;
                    }
                }
                // Changes are cached on the entry until this commit; no attribute is written
                // before it.
                entry.CommitChanges();
                return new StatusDto { IsSucceed = true, IsSelfCompleted = true };
            }
            catch (Exception ex)
            {
                // The directory's own message goes back in Extension, and the callers pass it on
                // in their 400 answers.
                return new StatusDto { IsSucceed = false, Extension = ex.Message };
            }
        }

        /// <summary>
        /// The attributes (names split by ';') of the object, by its distinguished name, else of the
        /// recorded object of that UPN; joined by separator. Fails when there is no such object.
        /// </summary>
        private static SearchPropertiesDto SearchProperties(object context, string dn, string upn, string properties, string separator)
        {
            // A given DN wins; otherwise the first non-removed row whose UPN equals upn supplies
            // it. When both are null the lookup finds nothing.
            dn = dn ?? new UnitOfWork().Repository<ActiveDirectoryObject>().FirstOrDefault(x => !x.Removed && x.UPN == upn)?.DistinguishedName;
            // A missing object is answered as a failed status with an empty result, not thrown.
            if (dn == null)
                return new SearchPropertiesDto { IsSucceed = false, SearchResult = "" };
            // Serverless bind by DN, so the connection is not tied to a named server.
            var entry = new DirectoryEntry("LDAP://" + dn);
            // For properties "givenName;sn" and separator ",", this gives "Ann,Lee". A missing
            // attribute adds an empty string, as in "Ann,", so each name keeps its position.
            return new SearchPropertiesDto
            {
                IsSucceed = true,
                SearchResult = string.Join(separator, properties.Split(';').Select(name => Convert.ToString(entry.Properties[name].Value)))
            };
        }

        /// <summary>
        /// A status that also carries the joined attribute text built by SearchProperties.
        /// </summary>
        private class SearchPropertiesDto : StatusDto
        {
            public string SearchResult { get; set; }
        }

        /// <summary>The object's display name, description and attributes.</summary>
        private static ObjectPropertiesDto GetObjectProperties(PrincipalContext principalContext, Principal principal, bool withDescription = true)
        {
            // The raw DirectoryEntry gives access to every loaded attribute, not only those the
            // principal type exposes.
            var entry = (DirectoryEntry)principal.GetUnderlyingObject();
            // AdditionalProps covers each loaded attribute name, each turned to text with
            // Convert.ToString of its Value; withDescription false leaves Description null.
            return new ObjectPropertiesDto
            {
                DistingusiedName = principal.DistinguishedName,
                DisplayName = Convert.ToString(entry.Properties["displayName"].Value),
                Description = withDescription ? Convert.ToString(entry.Properties["description"].Value) : null,
                AdditionalProps = entry.Properties.PropertyNames.Cast<string>()
                    .Select(name => new Property { PropertyName = name, Value = Convert.ToString(entry.Properties[name].Value) }).ToList()
            };
        }

        /// <summary>The server role (service) of the product whose objects are of the type.</summary>
        private static int EndpointsOuNamesBasedOnType(AdObjectType type)
        {
            // Exchange maps to the Exchange role and SfB to the Lync role, SharePoint to the
            // SharePoint role, and every other type to the Active Directory role.
            var name = type == AdObjectType.Exchange ? ServerRoleNames.Exchange : type == AdObjectType.SfB ? ServerRoleNames.Lync
                : type == AdObjectType.SharePoint ? ServerRoleNames.SharePoint : ServerRoleNames.ActiveDirectory;
            // The id of the first role row with that name, or 0 when no role has that name.
            return new UnitOfWork().Repository<ServerRole>().FirstOrDefault(x => x.Name == name)?.Id ?? 0;
        }

        /// <summary>The general profile of the organization's user (by name or UPN) on the server (the organization's own when 0).</summary>
        private ActiveDirectoryGeneralProfileDto GetObjectProfile(int endpointId, EnterpriseUserDto dto, AdObjectType type)
        {
            // Loads all of the organization's non-removed rows, of any object type, into memory.
            // The first row whose SystemName or UPN equals the user name, ignoring case, wins.
            var row = new UnitOfWork().Repository<ActiveDirectoryObject>().Where(x => !x.Removed && x.OrganizationId == dto.OrganizationId).ToList()
                .FirstOrDefault(x => string.Equals(x.SystemName, dto.UserName, StringComparison.OrdinalIgnoreCase) || string.Equals(x.UPN, dto.UserName, StringComparison.OrdinalIgnoreCase));
            // A missing row is answered with a 404 through Fail, not thrown.
            if (row == null)
                return Fail(new ActiveDirectoryGeneralProfileDto { UserPrincipalName = dto.UserName }, HttpStatusCode.NotFound, "User " + dto.UserName + " does not exist");
            // An endpointId of 0 falls back to the endpoint recorded on the row.
            var endpoint = Endpoints.GetEndpointById(endpointId != 0 ? endpointId : row.EndpointId);
            // The directory user is found by the row's DN on that server, with no container. A row
            // without a directory user throws, unlike a missing row, which is answered.
            var user = FindUser(Helpers.GetDomainPrincipal("", endpoint.DnsHostName), row.DistinguishedName) ?? throw new KnownException("The requested user could not be found");
            // IsEnabled is true only when Enabled is true; an unknown (null) state counts as not
            // enabled.
            return Ok(new ActiveDirectoryGeneralProfileDto
            {
                UserPrincipalName = row.UPN, DisplayName = user.DisplayName, FirstName = PullProperty(user, "givenName"), LastName = PullProperty(user, "sn"), IsEnabled = user.Enabled == true
            });
        }

        /// <summary>
        /// A relative "OU=&lt;users&gt;" path with no parent part.
        /// </summary>
        private static string GetMailboxOuPath() => "OU=" + OuName.Users;

        /// <summary>The organization of that name among those of the server (null when none is).</summary>
        private static ActiveDirectoryObjectDto CheckOrganizationExistenceAndUpdateDatabaseIfNeeded(string endpointDns, string organizationName, List<int> organizationIds)
        {
            // Only organizations whose id is in the given list are searched, matched on
            // SystemName.
            var organization = new UnitOfWork().Repository<Organization>().FirstOrDefault(x => organizationIds.Contains(x.Id) && x.SystemName == organizationName);
            // The organization's OU path is answered in DistinguishedName.
            return organization == null ? null : new ActiveDirectoryObjectDto { OrganizationId = organization.Id, DistinguishedName = organization.OuPath };
        }

        /// <summary>Makes the OU (input.Alias) at the entry's path and records it; answers its row id.</summary>
        private int AddOu(ActiveDirectoryObjectDto input, DirectoryEntry entry)
        {
            var parent = entry.Path.Substring(entry.Path.LastIndexOf('/') + 1);
            // OuExternalId must parse as an integer organization id; Convert.ToInt32 throws on
            // other text.
            var organization = GetOrganization(Convert.ToInt32(input.OuExternalId));
            // The sub-OU, named Alias, is made under the parent through the top organization's
            // directory endpoint, before any row exists.
            Call(organization, directory => directory.CreateAdSubOu(new OrganizationSubOuPDto { OrganizationName = OrganizationDirectory.Top(organization).SystemName, ParentOu = parent, Name = input.Alias }));
            // The row's DN is built as "OU=Alias,parent", so it matches what was just made. It is
            // typed as a SharePoint object on endpoint SiteId, and its new id is answered.
            return Record(new ActiveDirectoryObject
            {
                OrganizationId = organization.Id, SystemName = input.Alias, DisplayName = input.Alias, DistinguishedName = "OU=" + input.Alias + "," + parent, OuPath = parent,
                AdObjectTypeId = (int)AdObjectType.SharePoint, EndpointId = input.SiteId, Title = input.Alias, OwnerId = organization.OwnerId, DateAdded = DateTime.Now
            }).Id;
        }

        /// <summary>The row id of the recorded object of that name.</summary>
        private static string GetAdObjectIdByName(PrincipalContext principalContext, string name) =>
            new UnitOfWork().Repository<ActiveDirectoryObject>().FirstOrDefault(x => !x.Removed && x.SystemName == name)?.Id.ToString();

        // The relations between objects and their resource folders (the SharePoint layout) have no
        // table of their own here: they are kept while the API runs.
        private static readonly List<Tuple<int, int>> Relations = new List<Tuple<int, int>>();

        /// <summary>
        /// Pairs of object id and folder path. They are static, so every instance shares them, and
        /// they live only as long as the process.
        /// </summary>
        private static readonly List<Tuple<int, string>> ResourceFolders = new List<Tuple<int, string>>();

        /// <summary>
        /// The answer is the list size after the add, a 1-based position and not a database id;
        /// duplicate pairs are kept.
        /// </summary>
        private static int AddRelationData(int ownerId, int memberId)
        {
            // The lock keeps concurrent requests from corrupting the shared list during the add
            // and count.
            lock (Relations)
            {
                Relations.Add(Tuple.Create(ownerId, memberId));
                return Relations.Count;
            }
        }

        /// <summary>
        /// Same pattern as AddRelationData: a locked add, answering the new list size.
        /// </summary>
        private static int AddResourceFolderData(int adObjectId, string path)
        {
            lock (ResourceFolders)
            {
                ResourceFolders.Add(Tuple.Create(adObjectId, path));
                return ResourceFolders.Count;
            }
        }

        /// <summary>
        /// Matches two statement forms, each starting with a get-ADObject filter whose DN may carry
        /// backtick escapes. One is "; add-adgroupmember -identity 'G' -Members $obj" (or a quoted
        /// member). The other is " | remove-adgroupmember -identity 'G' -members 'M'". Inside
        /// single quotes a quote is written doubled. Text that fits neither form is skipped without
        /// notice.
        /// </summary>
        private static readonly Regex BatchStatement = new Regex(
            @"\$obj = get-ADObject -LDAPFilter ""\(distinguishedName=(?<obj>(?:[^""`]|`.)*)\)""(?:;\s*add-adgroupmember -identity '(?<group>(?:[^']|'')*)' -Members (?:\$obj|'(?<member>(?:[^']|'')*)')"
            + @"|\s*\|\s*remove-adgroupmember -identity '(?<from>(?:[^']|'')*)' -members '(?<removed>(?:[^']|'')*)')", RegexOptions.IgnoreCase);

        /// <summary>
        /// Backtick escapes are removed first (`x becomes x), then LDAP hex escapes become
        /// characters: "CN=O\27Neil" gives "CN=O'Neil".
        /// </summary>
        private static string Unescape(string ldapInDoubleQuotes) =>
            Regex.Replace(Regex.Replace(ldapInDoubleQuotes, "`(.)", "$1"), @"\\([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());

        /// <summary>
        /// Runs the membership batch (add-adgroupmember / remove-adgroupmember statements, as the
        /// bodies write them) on the directory of the server: each group's members written at once.
        /// </summary>
        private StatusDto ExecuteAdBatch(string batch, int endpointId, List<ADMoveObjectDto> movedObjects, string targetDn)
        {
            // Any failure is logged and answered as a failed status with the exception message.
            try
            {
                // The endpoint's DNS host name becomes the server part of every group path in this
                // batch.
                var server = Endpoints.GetEndpointById(endpointId).DnsHostName;
                // One entry per group, keyed ignoring case, so several statements on the same
                // group edit a single cached member list and commit once.
                var groups = new Dictionary<string, DirectoryEntry>(StringComparer.OrdinalIgnoreCase);
                foreach (Match statement in BatchStatement.Matches(batch))
                {
                    // The DN from the filter, with escapes removed, so it can be compared with
                    // stored member values.
                    var obj = Unescape(statement.Groups["obj"].Value);
                    // The "group" capture only succeeds in the add form, so its presence tells an
                    // add from a remove.
                    var adding = statement.Groups["group"].Success;
                    // The group name comes from the add or remove capture, with doubled quotes
                    // restored to one.
                    var group = (adding ? statement.Groups["group"] : statement.Groups["from"]).Value.Replace("''", "'");
                    var named = (adding ? statement.Groups["member"] : statement.Groups["removed"]).Value.Replace("''", "'");
                    // A quoted name containing '=' is taken as a DN and used as the member.
                    // Otherwise the filter's DN is used: "-Members $obj" leaves the member capture
                    // empty, so obj is used.
                    var member = named.Contains("=") ? named : obj;
                    // The group's entry is bound on first sight and reused after that.
                    if (!groups.TryGetValue(group, out var entry))
                        groups[group] = entry = new DirectoryEntry(Helpers.GetAdObjectDnForDomainPrinciple(group, server));
                    var members = entry.Properties["member"];
                    // An add only appends a member that is not already present by exact match.
                    if (adding && !members.Cast<object>().Contains(member))
                        members.Add(member);
                    if (!adding)
                        members.Remove(member);
                }
                // Commits run only after every statement has been applied. If one commit throws,
                // groups committed before it stay written while the batch answers failure.
                foreach (var entry in groups.Values)
                    entry.CommitChanges();
                // A batch with no matching statements commits nothing and still answers success.
                return new StatusDto { IsSucceed = true, IsSelfCompleted = true };
            }
            catch (Exception ex)
            {
                logger.Info("ExecuteAdBatch", ex.Message);
                return new StatusDto { IsSucceed = false, Extension = ex.Message };
            }
        }

        /// <summary>The step that undoes a move; it is logged with what it carries.</summary>
        private void AddDoRollBackTask(string description, object data) =>
            logger.Info("AddDoRollBackTask", description + ": " + Newtonsoft.Json.JsonConvert.SerializeObject(data));

        /// <summary>Moves each object under DestinationOUPath; its row follows it.</summary>
        private StatusDto MoveObjects(ADMoveObjectListDto input)
        {
            // A null list moves nothing and answers success.
            foreach (var item in input.MoveObjectDtolist ?? new List<AdObjectDto>())
            {
                // Dn is preferred over DdObjectGudId. A row id is resolved to its stored DN; other
                // text is used as a DN.
                var dn = DnOf(item.Dn ?? item.DdObjectGudId);
                var server = item.EndpointId == 0 ? null : Endpoints.GetEndpointById(item.EndpointId).DnsHostName + "/";
                // Both entries use the same server, so the object moves within one directory.
                new DirectoryEntry("LDAP://" + server + dn).MoveTo(new DirectoryEntry("LDAP://" + server + input.DestinationOUPath));
                // The row is looked up by the DN it had before the move.
                var row = Rows().FirstOrDefault(x => x.DistinguishedName == dn);
                if (row != null)
                {
                    // The new DN is the first RDN plus the destination: "CN=Ann,OU=Old,DC=corp"
                    // moved to "OU=New,DC=corp" gives "CN=Ann,OU=New,DC=corp".
                    row.DistinguishedName = dn.Split(',')[0] + "," + input.DestinationOUPath;
                    row.OuPath = input.DestinationOUPath;
                    Save(row);
                }
            }
            // A move that throws leaves the loop; objects moved before it stay moved, and their
            // rows stay updated.
            return new StatusDto { IsSucceed = true, IsSelfCompleted = true };
        }

        #endregion

        #region Rows

        /// <summary>
        /// A fresh unit of work on each call; rows marked Removed are never returned.
        /// </summary>
        private static IQueryable<ActiveDirectoryObject> Rows() => new UnitOfWork().Repository<ActiveDirectoryObject>().Where(x => !x.Removed);

        /// <summary>The row of an object, by its id or its distinguished name (null when there is none or it is removed).</summary>
        private static ActiveDirectoryObject FindRow(string idOrDn) =>
            int.TryParse(idOrDn, out var id) ? Rows().FirstOrDefault(x => x.Id == id) : Rows().FirstOrDefault(x => x.DistinguishedName == idOrDn);

        /// <summary>
        /// Like FindRow, but a missing or removed row throws a KnownException naming the id or DN.
        /// </summary>
        private static ActiveDirectoryObject GetRow(string idOrDn) =>
            FindRow(idOrDn) ?? throw new KnownException("Active Directory object " + idOrDn + " does not exist");

        /// <summary>
        /// A row id becomes its stored DN. Text that finds no row, even a number, is answered
        /// unchanged and treated as a DN.
        /// </summary>
        private static string DnOf(string idOrDn) => FindRow(idOrDn)?.DistinguishedName ?? idOrDn;

        /// <summary>
        /// Callers read the Id of the row this answers, which is the id given on adding it.
        /// </summary>
        private static ActiveDirectoryObject Record(ActiveDirectoryObject row)
        {
            // The add runs inside a UnitOfWorkScope, as Save does for updates.
            using (new UnitOfWorkScope(new UnitOfWork()))
            {
                return new UnitOfWork().Repository<ActiveDirectoryObject>().Add(row);
            }
        }

        private static void Save(ActiveDirectoryObject row)
        {
            using (new UnitOfWorkScope(new UnitOfWork()))
            {
                new UnitOfWork().Repository<ActiveDirectoryObject>().Update(row);
            }
        }

        /// <summary>
        /// Hands the operation to OrganizationDirectory.Call together with this transaction's
        /// Endpoints, which choose the directory endpoint for the organization.
        /// </summary>
        private T Call<T>(Organization organization, Func<BRARENEX.Provisioning.Endpoints.Interfaces.IActiveDirectoryEndpoint, T> operation) =>
            OrganizationDirectory.Call(Endpoints, organization, operation);

        /// <summary>
        /// The enum name in lower case, so User gives "user". A value outside the enum gives its
        /// digits as text.
        /// </summary>
        private static string TypeName(int objectType) => ((ActiveDirectoryObjectType)objectType).ToString().ToLower();

        /// <summary>
        /// Both Id fields carry the row id and both OU fields carry OuPath. SiteId is the row's
        /// endpoint, and a null organization gives a null OrganizationName.
        /// </summary>
        private static ActiveDirectoryObjectDto ToDto(ActiveDirectoryObject row, Organization organization) => new ActiveDirectoryObjectDto
        {
            ActiveDirectoryObjectId = row.Id,
            Id = row.Id,
            ActiveDirectoryObjectType = row.ObjectType,
            SystemName = row.SystemName,
            DisplayName = row.DisplayName,
            DistinguishedName = row.DistinguishedName,
            UPN = row.UPN,
            Email = row.Email,
            OuPath = row.OuPath,
            OU = row.OuPath,
            IsDisabled = row.IsDisabled,
            OrganizationId = row.OrganizationId,
            OrganizationName = organization?.SystemName,
            OwnerId = row.OwnerId,
            DateAdded = row.DateAdded,
            SiteId = row.EndpointId
        };

        /// <summary>The object's row and its server, for the first-commit bodies that name an object by its distinguished name and server.</summary>
        private ActiveDirectoryObject ObjectOf(int organizationId, string idOrDn)
        {
            // A recorded row is preferred whatever the organization.
            var row = FindRow(idOrDn);
            // With no organization given, a missing row reaches GetRow, which throws.
            if (row != null || organizationId == 0)
                return row ?? GetRow(idOrDn);
            // With an organization given, the organization must exist even though no row does.
            var organization = GetOrganization(organizationId) ?? throw new KnownException("Organization " + organizationId + " does not exist");
            // An unsaved row (Id 0) with the text as its DN and the organization's endpoint.
            // Callers check Id before saving it.
            return new ActiveDirectoryObject { OrganizationId = organizationId, DistinguishedName = idOrDn, EndpointId = Endpoints.GetEndpointIdOfOrganization(organization) };
        }

        #endregion

        #region Forms of ActiveDirectoryObjectController

        /// <summary>
        /// Makes the object (ActiveDirectoryObjectType: user, contact or group) in the OU given (else
        /// the organization's OU) on the organization's directory, then records it through
        /// AddActiveDirectoryObject (its description and GUID); a group gets the ListMembers
        /// (distinguished names or row ids) as members. capacity, when above 0, is the most objects
        /// of that type the organization may hold. A name (UPN for a user, e-mail for a contact,
        /// name for a group) that the organization already holds is refused (409).
        /// </summary>
        public ActiveDirectoryObjectDto CreateActiveDirectoryObject(ActiveDirectoryObjectDto input, string guid, int capacity)
        {
            // The organization must exist before anything else is checked; a missing one is
            // answered 404.
            var organization = OrganizationDirectory.Find(input.OrganizationId);
            if (organization == null)
                return Fail(input, HttpStatusCode.NotFound, "Organization " + input.OrganizationId + " does not exist");
            var type = input.ActiveDirectoryObjectType;
            // The organization's rows of the same type, loaded once for both the duplicate and the
            // capacity check.
            var existing = Rows().Where(x => x.OrganizationId == organization.Id && x.ObjectType == type).ToList();
            // The uniqueness key depends on type: users compare UPN, contacts compare e-mail, and
            // any other type compares SystemName.
            string Key(string upn, string email, string name) => type == (int)ActiveDirectoryObjectType.User ? upn : type == (int)ActiveDirectoryObjectType.Contact ? email : name;
            var key = Key(input.UPN, input.Email, input.SystemName);
            // Keys are compared ignoring case, and two null keys count as equal.
            if (existing.Any(x => string.Equals(key, Key(x.UPN, x.Email, x.SystemName), StringComparison.OrdinalIgnoreCase)))
                return Fail(input, HttpStatusCode.Conflict, "Active Directory " + TypeName(type) + " " + key + " already exists");
            // The duplicate check runs first, so a duplicate gets 409 even when the organization
            // is full. With capacity 50 and 50 rows the answer is 403; a capacity of 0 or below
            // sets no limit.
            if (capacity > 0 && existing.Count >= capacity)
                return Fail(input, HttpStatusCode.Forbidden, "The organization holds the most " + TypeName(type) + "s it may");

            // The object is made on the directory before anything is recorded; ContainerOf may
            // first create the OU it names.
            var made = Call(organization, directory => directory.CreateActiveDirectoryObject(new ActiveDirectoryObjectPDto
            {
                OrganizationName = OrganizationDirectory.Top(organization).SystemName, OuPath = ContainerOf(organization, input.OU), Name = input.SystemName, ObjectType = TypeName(type),
                DisplayName = input.DisplayName, EmailAddress = input.Email, UserPrincipalName = input.UPN, Password = input.Password
            }));
            // input is changed before AddActiveDirectoryObject: the endpoint, the organization id
            // as text, the new DN, and the display name as description.
            input.SiteId = Endpoints.GetEndpointIdOfOrganization(organization);
            input.OuExternalId = organization.Id.ToString();
            input.ResourceAddress = made.DistinguishedName;
            input.Description = input.DisplayName;
            // AddActiveDirectoryObject is the class's own body; the resource GUID it answers
            // becomes the row's ExternalId.
            var recorded = AddActiveDirectoryObject(input, guid, capacity);
            // The row takes the DN and OU the directory answered. For users IsDisabled mirrors the
            // IsEnabled state that came back; Title holds the uniqueness key.
            var row = Record(new ActiveDirectoryObject
            {
                OrganizationId = organization.Id, ObjectType = type, SystemName = input.SystemName, DisplayName = input.DisplayName, DistinguishedName = made.DistinguishedName,
                UPN = input.UPN, Email = input.Email, OuPath = made.OuPath, IsDisabled = type == (int)ActiveDirectoryObjectType.User && !made.IsEnabled, OwnerId = organization.OwnerId,
                AddedBy = input.ApiUserId, DateAdded = DateTime.Now, AdObjectTypeId = (int)AdObjectType.ActiveDirectory, EndpointId = input.SiteId, Title = key,
                ExternalId = recorded.ResourceAdObjectGuid
            });
            // A requested disabled state is applied after creation, on the row's endpoint, by UPN
            // and DN.
            if (input.IsDisabled && type == (int)ActiveDirectoryObjectType.User)
                EnableDisableActiveDirectoryObject(row.EndpointId, row.UPN, row.DistinguishedName, new ActiveDirectoryObjectStatusDto { IsEnabled = false });
            // Each member entry, a row id or DN, is resolved through DnOf and added as active on
            // the group's endpoint through the class's UpdateGroupMembers body.
            if (input.ListMembers != null && input.ListMembers.Count > 0)
                UpdateGroupMembers(new AdObjectsListDto { Dn = row.DistinguishedName, EndpointId = row.EndpointId, Items = input.ListMembers.Select(m => new AdObjectDto { Dn = DnOf(m), IsActive = true, EndpointId = row.EndpointId }).ToList() });
            // The answer is built from the recorded row, then carries the request's guid and
            // status 201.
            var result = Ok(ToDto(row, organization));
            result.Guid = guid;
            result.HttpStatus = HttpStatusCode.Created;
            return result;
        }

        /// <summary>
        /// The OU path of ou: the organization's OU when empty, a path as given, else a container of
        /// that name under the organization's OU, made when the directory lacks it.
        /// </summary>
        private string ContainerOf(Organization organization, string ou)
        {
            // An empty OU means the organization's own OU path.
            if (string.IsNullOrEmpty(ou))
                return organization.OuPath;
            // Text containing '=' is taken as a full path and used as given.
            if (ou.Contains("="))
                return ou;
            // A bare name becomes a child of the organization's OU: "Sales" under
            // "OU=Acme,DC=corp" gives "OU=Sales,OU=Acme,DC=corp".
            var path = "OU=" + ou + "," + organization.OuPath;
            // The organization OU's existing children; a null list counts as empty, and the
            // comparison below ignores case.
            var existing = Call(organization, directory => directory.GetChildOUs(new ActiveDirectorySettingsPDto(), organization.OuPath));
            if (!(existing.OrganizationalUnits ?? new List<string>()).Contains(path, StringComparer.OrdinalIgnoreCase))
                Call(organization, directory => directory.CreateAdSubOu(new OrganizationSubOuPDto { OrganizationName = OrganizationDirectory.Top(organization).SystemName, ParentOu = organization.OuPath, Name = ou }));
            // The path is answered whether it already existed or was just made.
            return path;
        }

        /// <summary>The recorded object with its state on the directory (GetActiveDirectoryObjectDetails); null when there is no such row or it is removed.</summary>
        public ActiveDirectoryObjectDto GetActiveDirectoryObject(int adObjectId)
        {
            // The id is turned back to text so FindRow can parse it as a row id.
            var row = FindRow(adObjectId.ToString());
            if (row == null)
                return null;
            // The directory state comes from the class's details body, by row id and the row's
            // AdObjectTypeId.
            var details = GetActiveDirectoryObjectDetails(adObjectId, row.AdObjectTypeId);
            var dto = ToDto(row, OrganizationDirectory.Find(row.OrganizationId));
            dto.ObjectPropertiesDto = details.ObjectPropertiesDto;
            // The directory's display name wins; the row's name is kept only when the directory
            // gives none.
            dto.DisplayName = details.ObjectPropertiesDto.DisplayName ?? dto.DisplayName;
            dto.IsEnabled = details.IsEnabled;
            // Only users can be disabled here; the flag comes from the directory's state, not from
            // the row.
            dto.IsDisabled = row.ObjectType == (int)ActiveDirectoryObjectType.User && details.IsEnabled == false;
            dto.RelatedMailbox = details.RelatedMailbox;
            dto.ObjectType = details.ObjectType;
            return Ok(dto);
        }

        /// <summary>
        /// The password change goes to the endpoint recorded as the object's SiteId.
        /// </summary>
        public StatusDto ChangeActiveDirectoryPassword(ActiveDirectoryObjectDto adObject, ActiveDirectoryChangePasswordDto userPassDto)
        {
            // A null object throws before any directory call.
            userPassDto.EndpointId = (adObject ?? throw new KnownException("Active Directory object does not exist")).SiteId;
            return ChangeUserPassword(adObject.DistinguishedName, userPassDto);
        }

        public StatusDto UpdateActiveDirectoryUserStatus(ActiveDirectoryObjectDto adObject, ActiveDirectoryObjectStatusDto statusDto)
        {
            // The row is found by the object's row id; a missing or removed row throws.
            var row = GetRow((adObject ?? throw new KnownException("Active Directory object does not exist")).ActiveDirectoryObjectId.ToString());
            // The directory call uses the row's endpoint, UPN and DN, not the values in the
            // request.
            var status = EnableDisableActiveDirectoryObject(row.EndpointId, row.UPN, row.DistinguishedName, statusDto);
            // The row's flag takes the requested state: Enabled false marks it disabled.
            row.IsDisabled = !statusDto.Enabled;
            Save(row);
            return status;
        }

        public UserGeneralProfileDto GetAdObjectGeneralProfile(AdObjectDto input)
        {
            // The row id in DdObjectGudId is preferred over the DN.
            var row = ObjectOf(input.OrganizationId, input.DdObjectGudId ?? input.DistinguishedName);
            // Attributes come from the class's GetObjectDetails body, using the row's DN and
            // endpoint.
            var details = GetObjectDetails(new AdObjectDto { Dn = row.DistinguishedName, EndpointId = row.EndpointId });
            // Attribute names are matched ignoring case; an absent attribute gives null.
            string Value(string name) => details.AdditionalProperties.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase))?.Value;
            // DdObjectGudId is answered as the row id; for an unsaved row that is "0".
            return Ok(new UserGeneralProfileDto
            {
                DdObjectGudId = row.Id.ToString(), OrganizationId = row.OrganizationId, EndpointId = row.EndpointId, DisplayName = Value("displayName"), FirstName = Value("givenName"),
                LastName = Value("sn"), EmailAddress = Value("mail"), Office = Value("physicalDeliveryOfficeName"), Department = Value("department"), Company = Value("company"),
                JobTitle = Value("title"), PhoneNumber = Value("telephoneNumber")
            });
        }

        /// <summary>The user's subOu / userName general profile; null when there is no such user.</summary>
        public UserGeneralProfileDto GetActiveDirectoryGeneralProperties(string subOu, string userName, bool checkExistence)
        {
            // User rows are loaded and matched on SystemName or UPN, ignoring case. A subOu such
            // as "OU=Acme,DC=corp" also requires the DN to end with it; the first match wins.
            var row = Rows().Where(x => x.ObjectType == (int)ActiveDirectoryObjectType.User).ToList()
                .FirstOrDefault(x => (string.Equals(x.SystemName, userName, StringComparison.OrdinalIgnoreCase) || string.Equals(x.UPN, userName, StringComparison.OrdinalIgnoreCase))
                    && (string.IsNullOrEmpty(subOu) || (x.DistinguishedName ?? "").EndsWith(subOu, StringComparison.OrdinalIgnoreCase)));
            // A missing user gives null rather than an error.
            return row == null ? null : GetAdObjectGeneralProfile(new AdObjectDto { DdObjectGudId = row.Id.ToString() });
        }

        /// <summary>
        /// The id text goes through ObjectOf, so it may be a row id or a DN.
        /// </summary>
        public UserGeneralProfileDto GetADObjectGeneralProperties(int organizationId, string adObjectId) =>
            GetAdObjectGeneralProfile(new AdObjectDto { OrganizationId = organizationId, DdObjectGudId = adObjectId });

        /// <summary>The profile's fields written through UpdateGeneralProperties (its General block: the display name and the attributes given); the row keeps the display name.</summary>
        public StatusDto UpdateADObjectGeneralProperties(int organizationId, UserGeneralProfileDto userProfileDto)
        {
            // An unrecorded DN is accepted only when the organization exists; it then yields an
            // unsaved row on the organization's endpoint.
            var row = ObjectOf(organizationId, userProfileDto.DdObjectGudId);
            // A field counts as changed when it is not null, so an empty string is still sent
            // while null leaves the attribute out.
            Property Attribute(string name, string value) => new Property { PropertyName = name, Value = value, IsValueChanged = value != null };
            userProfileDto.OrganizationId = row.OrganizationId;
            userProfileDto.EndpointId = row.EndpointId;
            // The object's DN is passed in RelatedMailboxUpn for UpdateGeneralProperties to find
            // it.
            userProfileDto.ProvisionedUser = new ProvisionedUserDto { RelatedExchangeUser = new RelatedExchangeUserDto { RelatedMailboxUpn = row.DistinguishedName } };
            userProfileDto.Properties = new List<Property>
            {
                new Property
                {
                    // The General block carries the display name, flagged as changed only when it
                    // is not empty, along with the attributes that changed.
                    PropertyName = Resources.Bands.HubConstants.General, Value = userProfileDto.DisplayName, IsValueChanged = !string.IsNullOrEmpty(userProfileDto.DisplayName),
                    AdditionalProps = new[]
                    {
                        Attribute("givenName", userProfileDto.FirstName), Attribute("sn", userProfileDto.LastName), Attribute("mail", userProfileDto.EmailAddress),
                        Attribute("physicalDeliveryOfficeName", userProfileDto.Office), Attribute("department", userProfileDto.Department), Attribute("company", userProfileDto.Company),
                        Attribute("title", userProfileDto.JobTitle), Attribute("telephoneNumber", userProfileDto.PhoneNumber)
                    }.Where(x => x.IsValueChanged).ToList()
                }
            };
            var status = UpdateGeneralProperties(userProfileDto);
            // The row's display name is saved only after success, only for a recorded row (Id not
            // 0), and only when a name was given.
            if (status.IsSucceed && row.Id != 0 && !string.IsNullOrEmpty(userProfileDto.DisplayName))
            {
                row.DisplayName = userProfileDto.DisplayName;
                Save(row);
            }
            // A failure is answered 400 with the directory's message from Extension.
            return status.IsSucceed ? Ok(status) : Fail(status, HttpStatusCode.BadRequest, status.Extension);
        }

        /// <summary>The account settings of the object (its row id or distinguished name) on its server.</summary>
        public ADUserAccountSettingDto GetObjectAccountSettings(int organizationId, ADUserAccountSettingDto input)
        {
            // UserDn is preferred over DdObjectGudId, and either may be a row id or a DN.
            var row = ObjectOf(organizationId, input.UserDn ?? input.DdObjectGudId);
            // The resolved DN and endpoint replace what the request carried.
            input.UserDn = row.DistinguishedName;
            input.EndpointId = row.EndpointId;
            return Ok(GetAccountSettings(input));
        }

        public StatusDto SetObjectAccountSettings(int organizationId, ADUserAccountSettingDto input)
        {
            var row = ObjectOf(organizationId, input.UserDn ?? input.DdObjectGudId);
            input.UserDn = row.DistinguishedName;
            input.EndpointId = row.EndpointId;
            // A missing Enabled value is filled from the row; an unsaved row counts as enabled.
            input.Enabled = input.Enabled ?? !row.IsDisabled;
            return UpdateAccountSettings(input);
        }

        /// <summary>The object named by row id or distinguished name (DdObjectGudId, DistinguishedName) with its server.</summary>
        private AdObjectDto Named(int organizationId, AdObjectDto input)
        {
            // A non-zero organizationId argument wins over the input's own; DistinguishedName is
            // preferred over DdObjectGudId.
            var row = ObjectOf(organizationId != 0 ? organizationId : input.OrganizationId, input.DistinguishedName ?? input.DdObjectGudId);
            // The input is changed in place, and its Dn always holds the resolved DN.
            input.Dn = row.DistinguishedName;
            // An endpoint carried by the input is kept; only 0 falls back to the row's.
            input.EndpointId = input.EndpointId != 0 ? input.EndpointId : row.EndpointId;
            return input;
        }

        public AdObjectDetailsDto GetObjectDetails(int organizationId, AdObjectDto input) => Ok(GetObjectDetails(Named(organizationId, input)));

        /// <summary>The title and the other fields given (DisplayName, EmailAddress) written through SetObjectDetails.</summary>
        public StatusDto SetObjectDetails(int organizationId, AdObjectDto input)
        {
            // The answer is not needed: Named fills Dn and EndpointId on input itself.
            Named(organizationId, input);
            // The display name and e-mail are appended to any attributes already given, as
            // displayName and mail.
            input.Props = input.Props ?? new List<NameValueModelDto>();
            if (input.DisplayName != null) input.Props.Add(new NameValueModelDto { Name = "displayName", Value = input.DisplayName });
            if (input.EmailAddress != null) input.Props.Add(new NameValueModelDto { Name = "mail", Value = input.EmailAddress });
            var status = SetObjectDetails(input);
            // The row is found by the resolved DN to keep its display name in step.
            var row = FindRow(input.Dn);
            // The row is saved only after success, and only when it exists and a display name was
            // given.
            if (status.IsSucceed && row != null && input.DisplayName != null)
            {
                row.DisplayName = input.DisplayName;
                Save(row);
            }
            return status.IsSucceed ? Ok(status) : Fail(status, HttpStatusCode.BadRequest, status.Extension);
        }

        /// <summary>
        /// Passing 0 makes Named use the input's own organization id.
        /// </summary>
        public AdObjectsListDto GetObjectMemberDetails(AdObjectDto input) => Ok(GetGroupMembers(Named(0, input)));

        public AdObjectsListDto GetObjectMemberOfDetails(AdObjectDto input) => Ok(GetObjectMemberOf(Named(0, input)));

        /// <summary>The list's items (and the group or object it is of) named by row id or distinguished name, each with its server.</summary>
        private AdObjectsListDto NamedList(AdObjectsListDto input)
        {
            // The list's own group or object is resolved first, so its DN and endpoint can be
            // copied to the list.
            var of = Named(input.OrganizationId, new AdObjectDto { DistinguishedName = input.DistinguishedName, EndpointId = input.EndpointId });
            input.Dn = of.Dn;
            input.EndpointId = of.EndpointId;
            foreach (var item in input.Items ?? new List<AdObjectDto>())
            {
                // Each item is resolved in place to its DN.
                Named(input.OrganizationId, item);
                // Each item takes the target's endpoint, so members are handled on the same server
                // as the group.
                item.EndpointId = of.EndpointId;
            }
            return input;
        }

        public StatusDto UpdateObjectMemberOfDetails(AdObjectsListDto input) => Ok(UpdateObjectMemberOf(NamedList(input)));

        // The controller's forms of the first-commit bodies of the same name: the body gets the object (named by
        // row id or distinguished name) and, when it carries none, the object's server.
        StatusDto IActiveDirectoryObjectTransaction.UpdateGroupMembers(AdObjectsListDto input) => Ok(UpdateGroupMembers(NamedList(input)));

        /// <summary>
        /// The user is resolved to its DN and endpoint before the toggle body runs.
        /// </summary>
        StatusDto IActiveDirectoryObjectTransaction.ToggleAdUserState(AdUsersDto input)
        {
            var named = Named(input.OrganizationId, new AdObjectDto { DistinguishedName = input.DistinguishedName, EndpointId = input.EndpointId });
            input.DistinguishedName = named.Dn;
            input.EndpointId = named.EndpointId;
            var status = ToggleAdUserState(input);
            var row = FindRow(input.DistinguishedName);
            if (status.IsSucceed && row != null)
            {
                // The row's flag is flipped rather than set, so it follows each successful toggle.
                row.IsDisabled = !row.IsDisabled;
                Save(row);
            }
            return status;
        }

        StatusDto IActiveDirectoryObjectTransaction.ChangeAdUserPassword(AdUserPasswordDto input)
        {
            // The password request keeps its endpoint in a field named Endpoint, which is filled
            // here.
            var named = Named(input.OrganizationId, new AdObjectDto { DistinguishedName = input.DistinguishedName, EndpointId = input.Endpoint });
            input.DistinguishedName = named.Dn;
            input.Endpoint = named.EndpointId;
            return ChangeAdUserPassword(input);
        }

        public GroupMangaedByDto GetObjectAdmin(AdObjectDto input) => Ok(GetGroupAdmin(Named(0, input)));

        /// <summary>The group (DistinguishedName) is managed by ManagedBy (a row id or distinguished name).</summary>
        public StatusDto UpdateObjectAdmin(GroupMangaedByDto input)
        {
            // The group is resolved by row id or DN within the input's organization.
            var group = Named(input.OrganizationId, new AdObjectDto { DistinguishedName = input.DistinguishedName });
            // ManagedBy is preferred over GroupManagedBy, and is resolved to the manager's DN.
            var manager = Named(input.OrganizationId, new AdObjectDto { DistinguishedName = input.ManagedBy ?? input.GroupManagedBy });
            // People is set to hold only the group and its endpoint.
            input.People = new AdObjectsListDto { Items = new List<AdObjectDto> { new AdObjectDto { Dn = group.Dn, EndpointId = group.EndpointId } } };
            var status = EditProperties(null, group.Dn, "", new UserInfoValues { AttributeName = BRARENEX.Common.Constants.ActiveDirectory.ADGroupsProperties.ADG_GROUPS_MANAGED_BY, Value = manager.Dn });
            // A failure is answered 400 with the directory's message.
            return status.IsSucceed ? Ok(status) : Fail(status, HttpStatusCode.BadRequest, status.Extension);
        }

        public StatusDto UpdateObjectAdmin(string groupDn, GroupMangaedByDto input)
        {
            // The group DN given separately replaces the one in the body before the main form
            // runs.
            input.DistinguishedName = groupDn;
            return UpdateObjectAdmin(input);
        }

        #endregion
    }
}
