/*
 * Sends Active Directory requests to the API: each method pairs an HTTP verb and route with either
 * the caller's model as the body or an anonymous object of chosen fields, and hands them to the
 * base-class helpers. Results come back in one of three ways: directly as typed models, as a
 * StatusModel built by CallStatus or Status, or reshaped into view models. The reshaped ones echo
 * the request's distinguished name and organization id, which the matching update methods send
 * back. The class declares no fields of its own, and one method writes into the model it is given.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.ExchangeServer;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The Active Directory calls of the API's active-directory and organizations routes; a refusal
    /// of the API comes back as the answer's error messages (or an unsuccessful status).
    /// </summary>
    public partial class ActiveDirectoryServiceClient : ServiceClientBase
    {
        public OrganizationalUnitListModel GetChildOrganizationalUnits(ExchangeSettingsModel exchangeSettingsModel, string parentOu)
        {
            // The parent OU is written into the caller's own settings object, so that object still
            // carries this OU after the call returns.
            exchangeSettingsModel.ParentOU = parentOu;
            return Run<OrganizationalUnitListModel>("POST active-directory/ous", exchangeSettingsModel);
        }

        public StatusModel CheckAdConnectivity(ExchangeSettingsModel exchangeSettingsModel)
        {
            return CallStatus("POST active-directory/connect", exchangeSettingsModel);
        }

        public OrganizationalUnitListModel GetSubOrganizationUnits(int organizationId)
        {
            // Passing null makes both OuPath and Name null in the request, which the method below
            // treats as the organization's own OU.
            return GetSubOrganizationUnits(organizationId, null);
        }

        /// <summary>
        /// The sub-OUs under the given OU (the organization's own OU when none is given).
        /// </summary>
        public OrganizationalUnitListModel GetSubOrganizationUnits(int organizationId, OrganizationalUnitModel organizationalUnitModel)
        {
            // The null-conditional reads let a null model through without throwing. The
            // organization id after the field object fills the {0} in the route.
            return Run<OrganizationalUnitListModel>("GET active-directory/sub-ous/{0}", new { OuPath = organizationalUnitModel?.Path, organizationalUnitModel?.Name }, organizationId);
        }

        public DomainControllerListModel GetActiveDirectoryDomainControllers(ActiveDirectorySettingsModel input)
        {
            return Run<DomainControllerListModel>("POST active-directory/domain-controllers", input);
        }

        #region Trust

        public ActiveDirectoryModel AddActiveDirectoryTrust(ActiveDirectoryModel adTrustModel)
        {
            return Run<ActiveDirectoryModel>("POST active-directory/trust", adTrustModel);
        }

        public ActiveDirectoryModel UpdateActiveDirectoryTrust(ActiveDirectoryModel adTrustModel)
        {
            return Run<ActiveDirectoryModel>("PUT active-directory/trust", adTrustModel);
        }

        public ActiveDirectoryListModel GetAllActiveDirectoryTrusts(ActiveDirectorySearchModel searchModel)
        {
            // The query names the page number Page here, but the organizations route below calls
            // it PageNumber; each name must match its route.
            return Run<ActiveDirectoryListModel>("GET active-directory/trust", new { searchModel.OrganizationId, Page = searchModel.PageNo, searchModel.PageSize, searchModel.SearchTerm });
        }

        public ActiveDirectoryModel GetActiveDirectoryTrustDetails(int adTrustId)
        {
            return Run<ActiveDirectoryModel>("GET active-directory/trust/{0}", null, adTrustId);
        }
        
        /// <summary>
        /// Deletes the trust; an id that matches no trust is refused by the API.
        /// </summary>
        public Operation DeleteActiveDirectoryTrust(int adTrustId)
        {
            return Run<Operation>("DELETE active-directory/trust/{0}", null, adTrustId);
        }

        public ActiveDirectoryTrustOrganizationListModel GetActiveDirectoryTrustOrganizations(int adTrustId)
        {
            return Run<ActiveDirectoryTrustOrganizationListModel>("GET active-directory/trust/{0}/organizations", null, adTrustId);
        }
        
        /// <summary>
        /// One call covers both adding and removing: the list is the trust's organizations from now on.
        /// </summary>
        public StatusModel AddRemoveTrustOrganizations(ActiveDirectoryTrustOrganizationListModel adTrustModel)
        {
            // The trust-organization call returns its own result type, and Status turns that into
            // the StatusModel the callers expect.
            return Status(AddUpdateActiveDirectoryTrustOrg(adTrustModel));
        }

        public ActiveDirectoryOrganizationsModel GetActiveDirectoryOrganizations(ActiveDirectoryOrganizationSearchModel model)
        {
            return Run<ActiveDirectoryOrganizationsModel>("GET organizations/active-directory", new { model.SearchTerm, PageNumber = model.PageNo, model.PageSize });
        }

        #endregion

        #region Organization Detail

        public ActiveDirectorySubOuModel AddActiveDirectorySubOu(ActiveDirectorySubOuModel input)
        {
            return Run<ActiveDirectorySubOuModel>("POST organizations/active-directory/sub-ou", input);
        }

        /// <summary>
        /// The objects of the organization under the OU (isAdAuth is not sent).
        /// </summary>
        public OrganizationObjectsModel GetOrganizationObjects(OrganizationObjectSearchModel input, bool isAdAuth = false)
        {
            // ReadStatus builds the typed model from the raw operation result. Only the OU path,
            // object type, object name and page size go into the query.
            return ReadStatus<OrganizationObjectsModel>(CallOperation("GET active-directory/organizations/{0}/objects", new { input.OuPath, input.ObjectType, input.ObjectName, input.PageSize }, input.OrganizationId));
        }

        public AdObjectsListModel GetGroupMembers(AdObjectModel input)
        {
            // This calls the string-and-id overload, whose raw result is reshaped here into a list
            // model.
            var members = GetGroupMembers(input.DistinguishedName, input.OrganizationId);
            // Success becomes IsSuccessful, and Message pulls the text from the raw result. The
            // group's distinguished name and organization id are copied back so that a later
            // update can name the same group.
            return new AdObjectsListModel { IsSuccessful = members.Success, Message = Message(members), Objects = members.GroupMembers, ObjectDn = input.DistinguishedName, OrganizationId = input.OrganizationId };
        }

        /// <summary>
        /// The group (its distinguished name) gets the listed members.
        /// </summary>
        public StatusModel UpdateGroupMembers(int organizationId, string groupName, AdObjectsListModel input)
        {
            // A null Objects list is sent as an empty list rather than null.
            return Status(UpdateGroupMembers(new ActiveDirectoryGroupMembersModel { OrganizationId = organizationId, DistinguishedName = groupName, Items = input.Objects?.ToList() ?? new List<AdObjectModel>() }));
        }

        /// <summary>
        /// Whether the server lists objects; a refusal reads as not enabled.
        /// </summary>
        public ListObjectSettingsModel IsListObjectModeEnabledOnServer(ExchangeSettingsModel serverSettings)
        {
            var answer = CallOperation("POST active-directory/server-list-object", serverSettings);
            // IsEnabled is true only when the call did not fail and Data holds IsEnabled as true.
            // A missing Data, a missing key or a null value all cast to null, and null never
            // equals true.
            return new ListObjectSettingsModel { IsEnabled = !answer.OperationFailed() && (bool?)answer.Data?["IsEnabled"] == true };
        }

        public StatusModel MoveObjectToOu(ADMoveObjectListModel input)
        {
            // The organization id travels twice, inside the body and in the route's {0}.
            return CallStatus("PUT active-directory/organizations/{0}/objects/move", input, input.OrganizationId);
        }

        /// <summary>
        /// Deletes the objects of the batch; the status tells whether the API did.
        /// </summary>
        public StatusModel DeleteMultipleObjects(AdObjectsModel input)
        {
            return CallStatus("PUT active-directory/organizations/{0}/objects", input, input.OrganizationId);
        }

        public AdObjectsListModel GetObjectMemberOfDetails(AdObjectModel input)
        {
            var memberOf = GetObjectMemberOf(input.OrganizationId, input.DistinguishedName);
            // This uses the same reshaping as GetGroupMembers, except that the objects are the
            // groups this object belongs to.
            return new AdObjectsListModel { IsSuccessful = memberOf.Success, Message = Message(memberOf), Objects = memberOf.ObjectMemberOf, ObjectDn = input.DistinguishedName, OrganizationId = input.OrganizationId };
        }

        public StatusModel UpdateObjectMemberOfDetails(AdObjectsListModel input)
        {
            // ObjectDn from the list model becomes the distinguished name of the object whose
            // memberships are replaced. A null Objects list is sent as empty.
            return Status(UpdateObjectMemberOf(new ActiveDirectoryMemberOfsModel { OrganizationId = input.OrganizationId, DistinguishedName = input.ObjectDn, Items = input.Objects?.ToList() ?? new List<AdObjectModel>() }, input.OrganizationId));
        }

        #endregion

        #region Object Details - General

        public AdObjectDetailsModel GetObjectDetails(AdObjectModel input)
        {
            // The organization id is passed both first and last to the overload, and only its
            // ObjectDetail is kept.
            var details = GetObjectDetails(input.OrganizationId, input.ObjectType, input.DistinguishedName, input.OuPath, input.Guid, input.ReturnObjectType, input.OrganizationId).ObjectDetail;
            // When no detail comes back, the method returns null instead of an empty model. Name
            // fills CanonicalName, and ObjectType fills Class.
            return details == null ? null : new AdObjectDetailsModel { OrganizationId = input.OrganizationId, ObjectDn = details.DistinguishedName, CanonicalName = details.Name, Class = details.ObjectType };
        }

        public StatusModel SetObjectDetails(AdObjectModel input)
        {
            // Only these six fields go in the body. Anything else set on the input model is not
            // sent.
            return CallStatus("PUT active-directory/organizations/{0}/objects/details", new { input.OrganizationId, input.DistinguishedName, input.Name, input.ObjectType, input.OuPath, input.EmailAddress }, input.OrganizationId);
        }

        #endregion
    }
}
