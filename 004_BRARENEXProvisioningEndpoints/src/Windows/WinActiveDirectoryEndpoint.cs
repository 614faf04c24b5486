using System;
using System.ServiceModel;
using System.Xml.Serialization;

using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

using BRARENEX.Provisioning.Endpoints.ActiveDirectoryService;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Directory endpoint that keeps one service client per instance. Dispose it after use so that
    /// a live client is closed.
    /// </summary>
    public class WinActiveDirectoryEndpoint : IActiveDirectoryEndpoint, IDisposable
    {
        /// <summary>
        /// The WCF client for the directory service. It is null when none is held, and it is set to
        /// null instead of being reused once it has faulted or closed. Dispose closes or aborts
        /// whatever instance is left.
        /// </summary>
        ActiveDirectoryServiceClient _activeDirectoryClient;

        /// <summary>
        /// Runs before the directory operations and only prunes a dead client. The serviceDetail
        /// argument is not read here, and no client is created or opened.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            try
            {
                if (_activeDirectoryClient != null)
                {
                    // A faulted or closed WCF client cannot be used again, so the reference is
                    // cleared. The field then only ever holds a client that may still carry calls.
                    // ConnectTo does not touch a client in any other state.
                    if (_activeDirectoryClient.State == CommunicationState.Faulted || _activeDirectoryClient.State == CommunicationState.Closed)
                        _activeDirectoryClient = null;
                }
            }
            catch (CommunicationObjectFaultedException ex)
            {
                _activeDirectoryClient = null;
            }
        }

        /// <summary>
        /// Returns null. Callers must treat a null list as no result rather than as an empty set of
        /// units.
        /// </summary>
        public OrganizationalUnitListPDto GetChildOUs(ActiveDirectorySettingsPDto activeDirectorySettingsPDto, string parentOU)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }
        public ExchangeRecipientListPDto GetOrganizationADUsers(ActiveDirectoryOrganizationPDto orgInfo)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }
        public ExchangeRecipientListPDto GetOrganizationADGroups(ActiveDirectoryOrganizationPDto orgInfo, string listType)
        {
            return null;
        }
        /// <summary>
        /// Returns null, so a caller cannot read a null status as a successful connectivity check.
        /// </summary>
        public StatusPDto CheckADConnectivity(ActiveDirectorySettingsPDto activeDirectorySettingsPDto)
        {
            try
            {
                return null;

            }
            finally
            {

            }
        }
        public OrganizationUnitDnPDto GetADDomainDN(ActiveDirectorySettingsPDto activeDirectorySettingsPDto)
        {
            return null;
        }
        public DomainControllerListPDto GetDomainControllers(ActiveDirectorySettingsPDto activeDirectorySettingsPDto)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns null instead of a StatusPDto. Callers that read the status without a null check
        /// will throw.
        /// </summary>
        public StatusPDto CreateActiveDirectoryOrganization(ActiveDirectoryOrganizationPDto orgInfo)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public StatusPDto DeleteActiveDirectoryOrganization(ActiveDirectoryOrganizationPDto orgInfo)
        {
            return null;
        }

        public StatusPDto CheckOrganizationExists(ActiveDirectoryOrganizationPDto orgInfo)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public StatusPDto UpdateUserProperties(ActiveDirectoryUserPropertiesPDto orgInfo)
        {
            return null;
        }

        public ActiveDirectoryUserPropertiesPDto GetUserProperties(ActiveDirectoryUserPDto orgInfo)
        {
            return null;
        }

        /// <summary>
        /// Returns null. No password change is reported as done or failed.
        /// </summary>
        public StatusPDto SetUserPassword(ActiveDirectoryUserPDto orgInfo)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public ActiveDirectoryUsersListPDto GetOrganizationUsers(ActiveDirectoryOrganizationPDto orgInfo)
        {
            return null;
        }

        public ActiveDirectoryUsersListPDto GetExistingOrganizationUsers(ExistingUsersPDto orgInfo)
        {
            return null;
        }

        public ActiveDirectoryUserPDto CreateActiveDirectoryUser(ActiveDirectoryUserPDto adUser)
        {
            return null;
        }

        public StatusPDto DeleteActiveDirectoryUser(ActiveDirectoryUserPDto userPDto)
        {
            return null;
        }

        public StatusPDto UpdatePasswordSettings(ActiveDirectoryPasswordPropertiesPDto passwordPDto)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public ActiveDirectoryUsersListPDto GetObjectsByProperty(ActiveDirectorySearchPDto search)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public ActiveDirectoryObjectPDto CreateActiveDirectoryObject(ActiveDirectoryObjectPDto adObject)
        {
            return null;
        }

        public StatusPDto DeleteActiveDirectoryObject(ActiveDirectoryObjectPDto userPDto)
        {
            return null;
        }
        public StatusPDto DisableUserAccount(ActiveDirectoryUserPDto adUser)
        {
            return null;
        }

        public StatusPDto EnableUserAccount(ActiveDirectoryUserPDto adUser)
        {
            return null;
        }

        public StatusPDto SetAccountExpiryDate(ADUpdateAccountExpiryDatePDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public ADUpdateAccountExpiryDatePDto GetAdAccountExpiryDate(AdObjectPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public StatusPDto UpdateUserUpnSuffix(ADUserUpnSuffixPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public StatusPDto CreateOrganizationSuffixes(ADOrganizationUpnSuffixesPDto input)
        {
            return null;
        }

        public StatusPDto DeleteOrganizationSuffixes(ADOrganizationUpnSuffixesPDto input)
        {
            return null;
        }

        public OrganizationObjectsPDto GetOrganizationObjects(OrganizationObjectSearchPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public OrganizationStatsPDto GetOrganizationStats(OrganizationStatsInputPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }
        public StatusPDto CreateAdSubOu(OrganizationSubOuPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public OrganizationSuffixesPDto GetUpnSuffixes(OrganizationStatsInputPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns null for the whole batch, with no result for each individual object.
        /// </summary>
        public StatusPDto DeleteMultipleObjects(AdObjectsPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Returns null. Nothing in this method says which state each account ends up in.
        /// </summary>
        public StatusPDto ToggleUserState(AdObjectsPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public StatusPDto ChangePassword(AdUserPasswordPDto input)
        {
            return null;
        }

        public AdObjectDetailsPDto GetObjectDetails(AdObjectPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public StatusPDto SetObjectDetails(AdObjectPDto input)
        {
            return null;
        }

        public StatusPDto UpdateGroupMembers(AdObjectsListPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public StatusPDto UpdateGroupAdmin(GroupMangaedByPDto input)
        {
            return null;
        }

        public AdObjectsListPDto GetGroupMembers(AdObjectPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public GroupMangaedByPDto GetGroupAdmin(AdObjectPDto input)
        {
            return null;
        }

        public AdObjectsListPDto GetObjectMemberOf(AdObjectPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public StatusPDto UpdateObjectMemberOf(AdObjectsListPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        public StatusPDto MoveObjectToOu(AdObjectsListPDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Returns null. A caller cannot read a null result as the mode being either on or off.
        /// </summary>
        public ADOrganizationListObjectModePDto IsListObjectModeEnabled(ADOrganizationListObjectModePDto input)
        {
            try
            {
                return null;
            }
            finally
            {
            }
        }

        public StatusPDto ToggleListObjectMode(ADOrganizationListObjectModePDto input)
        {
            try
            {
                return null;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Returns null, the same as IsListObjectModeEnabled, so both checks give no answer from
        /// this class.
        /// </summary>
        public ADOrganizationListObjectModePDto IsListObjectModeEnabledOnServer(ADOrganizationListObjectModePDto input)
        {
            try
            {
                return null;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Releases the held service client, if there is one. A null field means no client is held,
        /// so disposing twice, or before any client exists, does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_activeDirectoryClient != null)
            {
                if (_activeDirectoryClient.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    // Abort rather than Close on a faulted channel, because Close on a faulted WCF
                    // client throws CommunicationObjectFaultedException and would let Dispose fail
                    // without releasing the channel.
                    _activeDirectoryClient.Abort();
                }
                else if (_activeDirectoryClient.State != System.ServiceModel.CommunicationState.Closed)
                {
                    _activeDirectoryClient.Close();
                }
            }
        }
    }
}
