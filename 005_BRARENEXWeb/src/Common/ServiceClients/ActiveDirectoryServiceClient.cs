using BRARENEX.Common.Constants;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.ExchangeServer;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Every member of this client returns null whatever it is passed, so callers must check each
    /// result for null before reading any property from it.
    /// </summary>
    public partial class ActiveDirectoryServiceClient : ServiceClientBase
    {
        public OrganizationalUnitListModel GetChildOrganizationalUnits(ExchangeSettingsModel exchangeSettingsModel, string parentOu)
        {
            return null;
        }

        public StatusModel CheckAdConnectivity(ExchangeSettingsModel exchangeSettingsModel)
        {
            return null;
        }

        public OrganizationalUnitListModel GetSubOrganizationUnits(int organizationId)
        {
            return null;
        }

        /// <summary>
        /// Returns null exactly like the organization-only overload, so supplying an OU makes no
        /// difference to the caller.
        /// </summary>
        public OrganizationalUnitListModel GetSubOrganizationUnits(int organizationId, OrganizationalUnitModel organizationalUnitModel)
        {
            return null;
        }

        public DomainControllerListModel GetActiveDirectoryDomainControllers(ActiveDirectorySettingsModel input)
        {
            return null;
        }

        #region Trust

        public ActiveDirectoryModel AddActiveDirectoryTrust(ActiveDirectoryModel adTrustModel)
        {
            return null;
        }

        public ActiveDirectoryModel UpdateActiveDirectoryTrust(ActiveDirectoryModel adTrustModel)
        {
            return null;
        }

        public ActiveDirectoryListModel GetAllActiveDirectoryTrusts(ActiveDirectorySearchModel searchModel)
        {
            return null;
        }

        public ActiveDirectoryModel GetActiveDirectoryTrustDetails(int adTrustId)
        {
            return null;
        }
        
        /// <summary>
        /// Returns null for any id, including zero or an id that matches no trust.
        /// </summary>
        public StatusModel DeleteActiveDirectoryTrust(int adTrustId)
        {
            return null;
        }

        public ActiveDirectoryTrustOrganizationListModel GetActiveDirectoryTrustOrganizations(int adTrustId)
        {
            return null;
        }
        
        /// <summary>
        /// One call covers both adding and removing; the result is null for any list, including an
        /// empty one.
        /// </summary>
        public StatusModel AddRemoveTrustOrganizations(ActiveDirectoryTrustOrganizationListModel adTrustModel)
        {
            return null;
        }

        public ActiveDirectoryOrganizationsModel GetActiveDirectoryOrganizations(ActiveDirectoryOrganizationSearchModel model)
        {
            return null;
        }

        #endregion

        #region Organization Detail

        public ActiveDirectorySubOuModel AddActiveDirectorySubOu(ActiveDirectorySubOuModel input)
        {
            return null;
        }

        /// <summary>
        /// isAdAuth defaults to false; the result is null either way.
        /// </summary>
        public OrganizationObjectsModel GetOrganizationObjects(OrganizationObjectSearchModel input, bool isAdAuth = false)
        {
            return null;
        }

        public AdObjectsListModel GetGroupMembers(AdObjectModel input)
        {
            return null;
        }

        /// <summary>
        /// organizationId, groupName and input are not read; the result is null for any values,
        /// including a null or empty group name.
        /// </summary>
        public StatusModel UpdateGroupMembers(int organizationId, string groupName, AdObjectsListModel input)
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than a settings object with a disabled flag, so reading a flag
        /// straight off the result throws NullReferenceException.
        /// </summary>
        public ListObjectSettingsModel IsListObjectModeEnabledOnServer(ExchangeSettingsModel serverSettings)
        {
            return null;
        }

        public StatusModel MoveObjectToOu(ADMoveObjectListModel input)
        {
            return null;
        }

        /// <summary>
        /// Returns null instead of a StatusModel, so a caller cannot tell whether any object in the
        /// batch was deleted.
        /// </summary>
        public StatusModel DeleteMultipleObjects(AdObjectsModel input)
        {
            return null;
        }

        public AdObjectsListModel GetObjectMemberOfDetails(AdObjectModel input)
        {
            return null;
        }

        public StatusModel UpdateObjectMemberOfDetails(AdObjectsListModel input)
        {
            return null;
        }

        #endregion

        #region Object Details - General

        public AdObjectDetailsModel GetObjectDetails(AdObjectModel input)
        {
            return null;
        }

        public StatusModel SetObjectDetails(AdObjectModel input)
        {
            return null;
        }

        #endregion
    }
}
