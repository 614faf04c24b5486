/*
 * Converts the Active Directory pages' calls into API routes and turns each APIOperationResult
 * into the page model that is expected. Run and Read give Operation-derived models, and a refusal
 * puts the status code and first error message into ErrorMessages through Refused. ReadStatus does
 * the same for StatusModel-derived models through IsSuccessful, Code and Message. Many page
 * methods read only some of their arguments and pass them on to the class's other methods. The two
 * membership updates first read the current list, then send only the difference computed by
 * Changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The Active Directory pages' calls of this client, under the names the pages call them,
    /// on the API's active-directory and organizations routes.
    /// </summary>
    public partial class ActiveDirectoryServiceClient
    {
        /// <summary>
        /// One serializer is shared by every read in this file. Ignoring JSON nulls leaves whatever
        /// the model's constructor set, and ignoring unknown members lets the API send fields the
        /// models lack.
        /// </summary>
        private static readonly JsonSerializer Reader = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore
        });

        /// <summary>The API's answer read as T; a refusal gives T with the API's code and message as its error.</summary>
        internal T Run<T>(string route, object input, params object[] routeValues) where T : Operation, new()
        {
            return Read<T>(CallOperation(route, input, routeValues));
        }

        /// <summary>
        /// On failure, the status code becomes the error code and ErrorList[0] gives the message,
        /// so a failed answer must carry at least one error. On success, a JSON object is
        /// deserialized, and any other payload gives a default T.
        /// </summary>
        internal static T Read<T>(APIOperationResult answer) where T : Operation, new()
        {
            if (answer.OperationFailed())
            {
                return Refused<T>(answer.StatusCode.ToString(), answer.ErrorList[0].Message);
            }
            return answer.Data is JObject item ? item.ToObject<T>(Reader) : new T();
        }

        /// <summary>
        /// The code serves both as ErrorCode and as the name of the single error, whose
        /// LocalizedMessage holds the text. For example, a 404 answer with message "Not found"
        /// gives ErrorCode "404" and one error named "404". Message below reads that text back.
        /// </summary>
        internal static T Refused<T>(string code, string message) where T : Operation, new()
        {
            return new T
            {
                ErrorCode = code,
                ErrorMessages = new[] { new OperationErrorMessage { Errors = new[] { new OperationError { Name = code, LocalizedMessage = message } } } }
            };
        }

        /// <summary>The API's answer read as a status model: successful unless refused, with the refusal's message.</summary>
        internal static T ReadStatus<T>(APIOperationResult answer) where T : StatusModel, new()
        {
            // Data is deserialized only on success. A refused answer leaves a default T, which the
            // next lines then mark.
            var model = !answer.OperationFailed() && answer.Data is JObject item ? item.ToObject<T>(Reader) : new T();
            model.IsSuccessful = !answer.OperationFailed();
            model.Code = answer.StatusCode;
            // This is the first error's message, or null when ErrorList is empty. A message
            // present on a success is kept as well.
            model.Message = answer.ErrorList.FirstOrDefault()?.Message;
            return model;
        }

        /// <summary>
        /// Success comes from the Operation itself, and the message is the first localized text
        /// found across all of its message groups.
        /// </summary>
        private static StatusModel Status(Operation operation)
        {
            return new StatusModel { IsSuccessful = operation.Success, Message = Message(operation) };
        }

        private static string Message(Operation operation)
        {
            // The groups are flattened in order, so the first error of the first non-empty group
            // wins. With no errors at all the result is null.
            return operation.ErrorMessages.SelectMany(m => m.Errors).Select(e => e.LocalizedMessage).FirstOrDefault();
        }

        #region Organizations and sub-OUs

        public OrganizationalUnitListModel GetOrganizationalUnitsListingTreeView(string host, string adAdmin, string adPassword, string serverId, string serverRoleId, string selectedExchangeServerType, string serverIp, bool activeDirectoryMode)
        {
            // Only the host, credentials, server type and IP reach the lookup, and it starts from
            // an empty OU path.
            return GetChildOrganizationalUnits(new ExchangeSettingsModel { Host = host, ADAdmin = adAdmin, ADPassword = adPassword, ExchangeServerType = selectedExchangeServerType, ServerIp = serverIp }, string.Empty);
        }

        public OrganizationalUnitListModel GetSubOus(int organizationId, string parentPath, string organizationContext)
        {
            // The lookup is given only the organization id and an OU model carrying the parent
            // path.
            return GetSubOrganizationUnits(organizationId, new OrganizationalUnitModel { Path = parentPath });
        }

        /// <summary>The organization's sub-OUs as the API records them (its organizations whose parent it is), one page.</summary>
        public SubOuListModel GetSubOusPagedList(int organizationId, string parentOuDn, int pageNo, int pageSize, string searchTerm, string sortText, SortDirection sortDirection)
        {
            // The whole organization tree is fetched and filtered in memory to the direct children
            // of the organization. The organization itself is excluded even when it is listed as
            // its own parent.
            var all = new OrganizationServiceClient().GetOrganizationTreeList(organizationId).TreeItems;
            // The search term matches any part of the title, ignoring case, and a null title
            // counts as empty. An empty term keeps every child.
            var subOus = all.Where(o => o.ParentId == organizationId && o.OrgId != organizationId
                                        && (string.IsNullOrEmpty(searchTerm) || (o.OrgTitle ?? string.Empty).IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0))
                .Select(o => new SubOuModel
                {
                    SubOuId = o.OrgId,
                    ParentSubOuId = o.ParentId,
                    Title = o.OrgTitle,
                    DomainName = o.DomainName,
                    Address = o.Address,
                    Role = o.Role,
                    CompanyName = o.CompanyName,
                    ChildIds = all.Count(c => c.ParentId == o.OrgId)
                });
            // Sorting always uses the title, ascending unless Descending is asked for.
            subOus = sortDirection == SortDirection.Descending ? subOus.OrderByDescending(o => o.Title) : subOus.OrderBy(o => o.Title);
            // Materializing first makes TotalCount the filtered total before paging.
            var list = subOus.ToList();
            return new SubOuListModel
            {
                TotalCount = list.Count,
                SubOUList = pageSize > 0 ? list.Skip(Math.Max(pageNo - 1, 0) * pageSize).Take(pageSize).ToList() : list
            };
        }

        /// <summary>An organization given a parent (ParentId) is made a sub-OU of it: the sub-OU route reads the parent as OrganizationId.</summary>
        public ActiveDirectoryOrganizationOperationModel SaveOrganization(ActiveDirectoryOrganizationOperationModel organization, int currentOrganizationId)
        {
            // On the sub-OU route only the parent id and SystemName are sent, and the model's
            // other fields are not. Without a parent, the whole model goes to the organization
            // route.
            return organization.ParentId > 0
                ? Run<ActiveDirectoryOrganizationOperationModel>("POST organizations/active-directory/sub-ou", new { OrganizationId = organization.ParentId, organization.SystemName })
                : Run<ActiveDirectoryOrganizationOperationModel>("POST organizations/active-directory", organization);
        }

        public ActiveDirectorySubOuModel SaveSubOu(ActiveDirectorySubOuOperationModel subOu, int currentOrganizationId)
        {
            // The current organization id is not forwarded; the class's AddActiveDirectorySubOu
            // does the work.
            return AddActiveDirectorySubOu(subOu);
        }

        public Operation DeleteOrganizationObject(int organizationId, int currentOrganizationId)
        {
            // Only the organization id goes into the route, and no body is sent.
            return Run<Operation>("DELETE organizations/{0}/active-directory", null, organizationId);
        }

        /// <summary>A sub-OU is recorded as an organization of its own: it is deleted by its id.</summary>
        public Operation DeleteSubOu(int organizationId, string ouDn, int currentOrganizationId)
        {
            return DeleteOrganizationObject(organizationId, currentOrganizationId);
        }

        public OrganizationDashboardModel GetOrganizationDashboard(int organizationId, int currentOrganizationId)
        {
            // A refusal is read through Read. A success is cast to a JObject, which throws for any
            // other payload, and read as the dashboard's Organization.
            var answer = CallOperation("GET organizations/{0}", null, organizationId);
            return answer.OperationFailed()
                ? Read<OrganizationDashboardModel>(answer)
                : new OrganizationDashboardModel { Organization = ((JObject)answer.Data).ToObject<OrganizationModel>(Reader) };
        }

        #endregion

        #region Trusts

        public ActiveDirectoryListModel GetActiveDirectoryTrustPaged(int pageNo, int pageSize, string searchTerm)
        {
            return GetAllActiveDirectoryTrusts(new ActiveDirectorySearchModel { PageNo = pageNo, PageSize = pageSize, SearchTerm = searchTerm });
        }

        public ActiveDirectoryModel GetActiveDirectoryTrustById(int adTrustId)
        {
            return GetActiveDirectoryTrustDetails(adTrustId);
        }

        public ActiveDirectoryTrustOrganizationListModel GetActiveDirectoryTrustOrganization(int adTrustId)
        {
            return GetActiveDirectoryTrustOrganizations(adTrustId);
        }

        public ActiveDirectoryModel AddUpdateActiveDirectoryTrust(ActiveDirectoryOperationModel adTrust)
        {
            // A positive ADTrustId picks the update, and 0 or less adds a new trust.
            return adTrust.ADTrustId > 0 ? UpdateActiveDirectoryTrust(adTrust) : AddActiveDirectoryTrust(adTrust);
        }

        public Operation AddUpdateActiveDirectoryTrustOrg(ActiveDirectoryTrustOrganizationListModel adTrustOrganizations)
        {
            // The trust id fills the route, and the whole organization list is sent as the body.
            return Run<Operation>("POST active-directory/trust/{0}/organizations", adTrustOrganizations, adTrustOrganizations.ADTrustId);
        }

        /// <summary>The trusts an organization may use.</summary>
        public ActiveDirectoryListModel GetActiveDirectoryTrustUpdate(int organizationId, int currentOrganizationId, string trustName)
        {
            // Only the organization id filters the search, on page 1 with a page size of 0.
            return GetAllActiveDirectoryTrusts(new ActiveDirectorySearchModel { OrganizationId = organizationId, PageNo = 1, PageSize = 0 });
        }

        #endregion

        #region Objects

        /// <summary>The objects of the organization under the OU (GET active-directory/organizations/{id}/objects) as tree nodes.</summary>
        public AdObjectsTreeviewListModel GetTreeviewList(int organizationId, int currentOrganizationId, AdObjectsTreeviewModel input, AdObjectsFilterModel filter = null)
        {
            // When a filter is given, its OuPath is used even if it is null, and the input's
            // OuPath is ignored.
            var objects = GetOrganizationObjects(new OrganizationObjectSearchModel
            {
                OrganizationId = organizationId,
                OuPath = filter != null ? filter.OuPath : input.OuPath,
                ObjectType = input.ObjectType,
                ObjectName = input.ObjName
            });
            // A refusal keeps the code and message, and nodes are still built from whatever list
            // came back, an empty one when it is null.
            var result = objects.IsSuccessful ? new AdObjectsTreeviewListModel() : Refused<AdObjectsTreeviewListModel>(objects.Code.ToString(), objects.Message);
            // The distinguished name serves as Id, NodeId and Guid, and Guid becomes empty rather
            // than null. The parent and user OU ids are both the object's container.
            var nodes = (objects.OrganizationObjects ?? new List<OrganizationObjectModel>()).Select(o => new AdObjectModel
            {
                Id = o.DistinguishedName,
                NodeId = o.DistinguishedName,
                Guid = o.DistinguishedName ?? string.Empty,
                Name = o.Name,
                ObjectName = o.Name,
                DistinguishedName = o.DistinguishedName,
                ObjectClass = o.ObjectType,
                ObjectType = o.ObjectType,
                EmailAddress = o.EmailAddress,
                OrganizationId = organizationId,
                ParentOuId = Parent(o.DistinguishedName),
                UserOuId = Parent(o.DistinguishedName)
            }).ToList();
            // Both listings hold the same nodes, with the paged one as a separate list.
            // AdObjectsListing must already exist on a new or refused model.
            result.AdObjectsListing.AdRootObjects = nodes;
            result.AdObjectsListing.AdPagedObjects = nodes.ToList();
            return result;
        }

        /// <summary>The distinguished name of the container of the object.</summary>
        private static string Parent(string distinguishedName)
        {
            // Everything after the first comma is the container. For example,
            // "CN=Ann,OU=Sales,DC=ex,DC=com" gives "OU=Sales,DC=ex,DC=com". A null name, or one
            // with no comma, gives an empty string.
            var comma = (distinguishedName ?? string.Empty).IndexOf(',');
            return comma < 0 ? string.Empty : distinguishedName.Substring(comma + 1);
        }

        public ListOfObjectsModel GetListOfObjects(int currentOrganizationId, int organizationId, string trustName, string adUserName, string objectType, string searchKeyword, string ouPath, int pageNo, int pageSize, string sortBy, string sortOrder, string letterFilter)
        {
            // Only the type, keyword, OU path and page size reach the search, and the API's answer
            // is taken as one page.
            var objects = GetOrganizationObjects(new OrganizationObjectSearchModel { OrganizationId = organizationId, ObjectType = objectType, ObjectName = searchKeyword, OuPath = ouPath, PageSize = pageSize });
            if (!objects.IsSuccessful)
            {
                return Refused<ListOfObjectsModel>(objects.Code.ToString(), objects.Message);
            }
            // The distinguished name doubles as Guid, and TotalCount counts only the items in this
            // answer.
            var items = (objects.OrganizationObjects ?? new List<OrganizationObjectModel>())
                .Select(o => new ActiveDirectoryObjectsModel { Guid = o.DistinguishedName, Name = o.Name, DistinguishedName = o.DistinguishedName, ObjectType = o.ObjectType }).ToList();
            return new ListOfObjectsModel { ListOfObjects = new ActiveDirectoryObjectsModel { TotalCount = items.Count, ListOfObjects = items } };
        }

        public AdObjectDetailsResultModel GetObjectDetails(int organizationId, string objectClass, string distinguishedName, string ouPath, string guid, string returnObjectType, int currentOrganizationId)
        {
            // The guid is sent as DdObjectGudId and the object class as ObjectType, with the
            // organization id filling the route.
            var answer = CallOperation("GET active-directory/organizations/{0}/objects/details", new { DdObjectGudId = guid, OrganizationId = organizationId, DistinguishedName = distinguishedName, ObjectType = objectClass, OuPath = ouPath }, organizationId);
            if (answer.OperationFailed())
            {
                return Read<AdObjectDetailsResultModel>(answer);
            }
            // The success payload is cast to a JObject, and a missing Id falls back to the
            // distinguished name.
            var details = ((JObject)answer.Data).ToObject<AdObjectDetails>(Reader);
            details.Id = details.Id ?? details.DistinguishedName;
            return new AdObjectDetailsResultModel { ObjectDetail = details };
        }

        /// <summary>The attributes of an object that the API reads and changes (its general profile), each shown on the form.</summary>
        public AdObjectSchemaResultModel GetObjectSchema(int currentOrganizationId, int organizationId, string objectClass)
        {
            // No API call is made. The attributes are the public properties of
            // AdObjectProfileModel except the three identifying ones, so adding a property to that
            // model adds a form field. Each field is marked visible on both creation forms.
            var attributes = typeof(AdObjectProfileModel).GetProperties().Select(p => p.Name)
                .Where(name => name != nameof(AdObjectProfileModel.OrganizationId) && name != nameof(AdObjectProfileModel.ObjectClass) && name != nameof(AdObjectProfileModel.Guid));
            return new AdObjectSchemaResultModel
            {
                ADObjectSchema = new AdObjectSchemaModel
                {
                    Attributes = attributes.Select(name => new AdObjectAttributeModel { Name = name, IsVisibleForUserCreation = true, IsVisibleForServerCreation = true }).ToArray()
                }
            };
        }

        /// <summary>The groups the object is a member of (each by its distinguished name), read as the group's members are.</summary>
        public ObjectMemberOfModel GetObjectMemberOf(int organizationId, string distinguishedName)
        {
            // The memberof route's list is read through Found, which fills in any missing item
            // ids.
            return Found<ObjectMemberOfModel>("GET active-directory/organizations/{0}/objects/memberof", distinguishedName, organizationId, memberOf => memberOf.ObjectMemberOf);
        }

        /// <summary>The object's groups become those named (distinguished names), as a group's members do.</summary>
        public Operation UpdateObjectMemberOf(ActiveDirectoryMemberOfsModel memberOf, List<string> names)
        {
            // The current groups are read first, and Changed fills Items with only the
            // differences. The update is deferred so that nothing is sent when there is no
            // difference, and it runs with the model's own organization id.
            return Changed(memberOf, names, GetObjectMemberOf(memberOf.OrganizationId, memberOf.DistinguishedName).ObjectMemberOf, () => UpdateObjectMemberOf(memberOf, memberOf.OrganizationId));
        }

        public Operation UpdateObjectMemberOf(ActiveDirectoryMemberOfsModel memberOf, int currentOrganizationId)
        {
            // The route takes its id from the model's OrganizationId.
            return Run<Operation>("PUT active-directory/organizations/{0}/objects/memberof", memberOf, memberOf.OrganizationId);
        }

        public ObjectManagedByModel GetObjectManagedBy(int organizationId, string ouPath, string guid)
        {
            // The object's guid, organization and OU path are sent to the group-admin route.
            var managedBy = Run<ObjectManagedByModel>("GET active-directory/organizations/{0}/groups/admin", new { DdObjectGudId = guid, OrganizationId = organizationId, OuPath = ouPath }, organizationId);
            // The API gives the manager as a single distinguished name. When it is set, it is
            // added to ObjectManagedBy as a node whose id, name and distinguished name are all
            // that value, so ObjectManagedBy must already be a list.
            if (!string.IsNullOrEmpty(managedBy.ManagedBy))
            {
                managedBy.ObjectManagedBy.Add(new AdObjectModel { Id = managedBy.ManagedBy, Name = managedBy.ManagedBy, DistinguishedName = managedBy.ManagedBy });
            }
            return managedBy;
        }

        public Operation UpdateObjectManagedBy(ActiveDirectoryManagedByModel managedBy)
        {
            return Run<Operation>("PUT active-directory/organizations/{0}/groups/admin", managedBy, managedBy.OrganizationId);
        }

        /// <summary>The group's members (each by its distinguished name).</summary>
        public GroupMembersModel GetGroupMembers(string distinguishedName, int organizationId)
        {
            return Found<GroupMembersModel>("GET active-directory/organizations/{0}/groups/members", distinguishedName, organizationId, members => members.GroupMembers);
        }

        /// <summary>The objects (items) the route lists for the object: the API names it DdObjectGudId and answers them as found (302); an item's Id is its distinguished name.</summary>
        private T Found<T>(string route, string distinguishedName, int organizationId, Func<T, List<AdObjectModel>> items) where T : Operation, new()
        {
            // The distinguished name travels under the API's DdObjectGudId name.
            var answer = CallOperation(route, new { OrganizationId = organizationId, DdObjectGudId = distinguishedName }, organizationId);
            // A 302 answer is read as data before Read is consulted at all. Any other status goes
            // through Read, which turns a refusal into the model's error.
            var found = answer.StatusCode == 302 ? ((JObject)answer.Data).ToObject<T>(Reader) : Read<T>(answer);
            // Items without an Id get their distinguished name. The selected list must not be
            // null, even on a refusal's default model.
            items(found).ForEach(item => item.Id = item.Id ?? item.DistinguishedName);
            return found;
        }

        public Operation UpdateGroupMembers(ActiveDirectoryGroupMembersModel members)
        {
            return Run<Operation>("PUT active-directory/organizations/{0}/groups/members", members, members.OrganizationId);
        }

        /// <summary>The group's members become those named (distinguished names).</summary>
        public Operation UpdateGroupMembers(ActiveDirectoryGroupMembersModel members, List<string> names)
        {
            // This works like the memberof update: read the current members, send only the
            // difference, and skip the call when nothing changed.
            return Changed(members, names, GetGroupMembers(members.DistinguishedName, members.OrganizationId).GroupMembers, () => UpdateGroupMembers(members));
        }

        /// <summary>The list's objects (listed now) become those named (distinguished names, blanks left out): the names it lacks are added, its other objects removed, through update.</summary>
        private static Operation Changed(ActiveDirectoryMemberOfsModel list, List<string> names, List<AdObjectModel> listed, Func<Operation> update)
        {
            // A null name list counts as empty. Blank names are dropped and the rest are trimmed.
            var wanted = (names ?? new List<string>()).Where(name => !string.IsNullOrWhiteSpace(name)).Select(name => name.Trim()).ToList();
            var current = listed.Select(item => item.DistinguishedName).ToList();
            // Additions come first, flagged IsActive, and removals follow, unflagged. Both
            // comparisons ignore case, and Except also removes duplicates. For example, current
            // [A, B] and wanted [b, C] give Items [C active, A removal].
            list.Items = wanted.Except(current, StringComparer.OrdinalIgnoreCase).Select(name => new AdObjectModel { DistinguishedName = name, IsActive = true })
                .Concat(current.Except(wanted, StringComparer.OrdinalIgnoreCase).Select(name => new AdObjectModel { DistinguishedName = name })).ToList();
            // With no difference, a fresh Operation is returned and update is never called.
            return list.Items.Count == 0 ? new Operation() : update();
        }

        /// <summary>Moves the objects to the destination OU (or, across organizations, to the destination organization's OU).</summary>
        public Operation CrossOrganizationMove(ActiveDirectoryMoveOperationModel move)
        {
            // The body carries the objects, the destination OU path and the organization id, and
            // the organization id also fills the route.
            return Run<Operation>("PUT active-directory/organizations/{0}/objects/move", new { Objects = move.AdObjects, DestinationOUPath = move.DestinationOu, move.OrganizationId }, move.OrganizationId);
        }

        public Operation UserAdObjectMove(ActiveDirectoryMoveOperationModel move)
        {
            return CrossOrganizationMove(move);
        }

        public Operation UpdateAdUsersGeneralProfile(AdUserOperationsModel profile, int currentOrganizationId)
        {
            return Run<Operation>("PUT active-directory/organizations/{0}/objects/general-profile", profile, profile.OrganizationId);
        }

        public Operation UpdateAdServersGeneralProfile(ActiveDirectoryServerOperationsModel profile, int currentOrganizationId)
        {
            // Server profiles go through the same general-profile route as user profiles.
            return UpdateAdUsersGeneralProfile(profile, currentOrganizationId);
        }

        public Operation UpdateAdGeneralProfile(ActiveDirectoryGroupOperationsModel profile, int currentOrganizationId)
        {
            // Group profiles take the same route as well.
            return UpdateAdUsersGeneralProfile(profile, currentOrganizationId);
        }

        public Operation UpdateAdUsersAccountSetting(ADUserAccountOperationsModel accountSettings)
        {
            return Run<Operation>("PUT active-directory/organizations/{0}/objects/account", accountSettings, accountSettings.OrganizationId);
        }

        #endregion

        #region Suffixes

        public OrganizationSuffixesModel GetOrganizationSuffixes(int organizationId, int currentOrganizationId, string ouPath)
        {
            // ReadStatus turns a refusal into an unsuccessful model with the API's code and
            // message, instead of a refused Operation.
            return ReadStatus<OrganizationSuffixesModel>(CallOperation("GET organizations/{0}/suffixes", new { OrganizationId = organizationId, OuPath = ouPath }, organizationId));
        }

        public Operation AddSuffix(OrganizationSuffixOperationModel suffix)
        {
            // Adding a suffix uses PUT on the suffixes route, with the suffix model as the body.
            return Run<Operation>("PUT organizations/{0}/suffixes", suffix, suffix.OrganizationId);
        }

        public Operation DeleteSuffix(OrganizationSuffixOperationModel suffix)
        {
            // Deleting sends the suffix model as the body of a DELETE on the same route.
            return Run<Operation>("DELETE organizations/{0}/suffixes", suffix, suffix.OrganizationId);
        }

        #endregion
    }
}
