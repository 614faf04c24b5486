/*
 * Forwards Active Directory provisioning requests to a remote agent through a single WCF service
 * client held in one field. ConnectTo builds that client from the service details, or reuses it,
 * and it has to run before any other member, because every operation uses the field without a null
 * check. Each operation passes its argument straight to a client method of the same or a similar
 * name and returns the reply unchanged, with no local validation, mapping or retry. Dispose ends
 * the client's channel and leaves the field set, so a later ConnectTo sees the closed client and
 * replaces it.
 */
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
    /// The client is the only state, so one instance talks to one agent address at a time, and the
    /// interface methods are all thin relays over that client.
    /// </summary>
    public class WinActiveDirectoryEndpoint : IActiveDirectoryEndpoint, IDisposable
    {
        /// <summary>
        /// Null until ConnectTo runs. Only ConnectTo replaces it, when it is found faulted or
        /// closed; Dispose shuts it down but does not clear it.
        /// </summary>
        ActiveDirectoryServiceClient _activeDirectoryClient;

        /// <summary>
        /// Runs before the directory operations: prunes a dead client, then opens one to the agent
        /// at the address in serviceDetail when none is held.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // A CommunicationObjectFaultedException raised while the existing client is inspected
            // is handled like a faulted state: the client is dropped so that a fresh one is built
            // below.
            try
            {
                if (_activeDirectoryClient != null)
                {
                    // Only Faulted and Closed count as dead. A client in Created, Opening, Opened
                    // or Closing is kept, so a second ConnectTo with a different serviceDetail
                    // keeps talking to the first address while that client stays healthy.
                    if (_activeDirectoryClient.State == CommunicationState.Faulted || _activeDirectoryClient.State == CommunicationState.Closed)
                        _activeDirectoryClient = null;
                }
            }
            catch (CommunicationObjectFaultedException ex)
            {
                _activeDirectoryClient = null;
            }
            // The field is null here on the first call or after pruning. For example, if the
            // agent's channel faulted, the next ConnectTo discards that client and creates a new
            // one from AgentConnection's binding and an address built from serviceDetail and the
            // service name. The discarded client is not aborted or closed at this point.
            if (_activeDirectoryClient == null)
                _activeDirectoryClient = new ActiveDirectoryServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "ActiveDirectoryService"));
        }

        /// <summary>
        /// Like every relay, this throws a NullReferenceException if ConnectTo has not run. The try
        /// block catches nothing, so exceptions from the remote call reach the caller as raised.
        /// </summary>
        public OrganizationalUnitListPDto GetChildOUs(ActiveDirectorySettingsPDto activeDirectorySettingsPDto, string parentOU)
        {
            try
            {
                return _activeDirectoryClient.GetChildOUs(activeDirectorySettingsPDto, parentOU);
            }
            finally
            {

            }
        }
        /// <summary>
        /// The interface name and the remote name differ here: the call goes to the client
        /// operation GetExchangeOrganizationADUsers, which matters when tracing a request into the
        /// agent.
        /// </summary>
        public ExchangeRecipientListPDto GetOrganizationADUsers(ActiveDirectoryOrganizationPDto orgInfo)
        {
            try
            {
                return _activeDirectoryClient.GetExchangeOrganizationADUsers(orgInfo);
            }
            finally
            {

            }
        }
        /// <summary>
        /// This maps onto GetExchangeOrganizationADGroups, and listType is passed through with no
        /// check of its value.
        /// </summary>
        public ExchangeRecipientListPDto GetOrganizationADGroups(ActiveDirectoryOrganizationPDto orgInfo, string listType)
        {
            return _activeDirectoryClient.GetExchangeOrganizationADGroups(orgInfo, listType);
        }
        /// <summary>
        /// The result is whatever StatusPDto the agent sends; nothing in it is inspected or
        /// converted locally.
        /// </summary>
        public StatusPDto CheckADConnectivity(ActiveDirectorySettingsPDto activeDirectorySettingsPDto)
        {
            try
            {
                return _activeDirectoryClient.CheckADConnectivity(activeDirectorySettingsPDto);

            }
            finally
            {

            }
        }
        public OrganizationUnitDnPDto GetADDomainDN(ActiveDirectorySettingsPDto activeDirectorySettingsPDto)
        {
            return _activeDirectoryClient.GetADDomainDN(activeDirectorySettingsPDto);
        }
        public DomainControllerListPDto GetDomainControllers(ActiveDirectorySettingsPDto activeDirectorySettingsPDto)
        {
            try
            {
                return _activeDirectoryClient.GetDomainControllers(activeDirectorySettingsPDto);
            }
            finally
            {

            }
        }
        /// <summary>
        /// The organization is created in a single remote call, and no cleanup is attempted from
        /// this side if that call throws.
        /// </summary>
        public StatusPDto CreateActiveDirectoryOrganization(ActiveDirectoryOrganizationPDto orgInfo)
        {
            try
            {
                return _activeDirectoryClient.CreateActiveDirectoryOrganization(orgInfo);
            }
            finally
            {

            }
        }

        /// <summary>
        /// This has no try block, but it behaves the same as the wrapped relays, since neither kind
        /// catches anything.
        /// </summary>
        public StatusPDto DeleteActiveDirectoryOrganization(ActiveDirectoryOrganizationPDto orgInfo)
        {
            return _activeDirectoryClient.DeleteActiveDirectoryOrganization(orgInfo);
        }

        public StatusPDto CheckOrganizationExists(ActiveDirectoryOrganizationPDto orgInfo)
        {
            try
            {
                return _activeDirectoryClient.CheckOrganizationExists(orgInfo);
            }
            finally
            {

            }
        }

        /// <summary>
        /// The parameter is named orgInfo but carries user properties, and it is sent unchanged.
        /// </summary>
        public StatusPDto UpdateUserProperties(ActiveDirectoryUserPropertiesPDto orgInfo)
        {
            return _activeDirectoryClient.UpdateUserProperties(orgInfo);
        }

        public ActiveDirectoryUserPropertiesPDto GetUserProperties(ActiveDirectoryUserPDto orgInfo)
        {
            return _activeDirectoryClient.GetUserProperties(orgInfo);
        }

        /// <summary>
        /// The DTO goes over the binding supplied by AgentConnection in ConnectTo; nothing here
        /// alters or clears its contents.
        /// </summary>
        public StatusPDto SetUserPassword(ActiveDirectoryUserPDto orgInfo)
        {
            try
            {
                return _activeDirectoryClient.SetUserPassword(orgInfo);
            }
            finally
            {

            }
        }

        public ActiveDirectoryUsersListPDto GetOrganizationUsers(ActiveDirectoryOrganizationPDto orgInfo)
        {
            return _activeDirectoryClient.GetOrganizationUsers(orgInfo);
        }

        /// <summary>
        /// This takes an ExistingUsersPDto instead of an organization DTO, but it returns the same
        /// list type as GetOrganizationUsers.
        /// </summary>
        public ActiveDirectoryUsersListPDto GetExistingOrganizationUsers(ExistingUsersPDto orgInfo)
        {
            return _activeDirectoryClient.GetExistingOrganizationUsers(orgInfo);
        }

        /// <summary>
        /// The returned user is deserialized from the reply, so it is a separate instance from
        /// adUser, and changes on the agent side show up only in the return value.
        /// </summary>
        public ActiveDirectoryUserPDto CreateActiveDirectoryUser(ActiveDirectoryUserPDto adUser)
        {
            return _activeDirectoryClient.CreateActiveDirectoryUser(adUser);
        }

        public StatusPDto DeleteActiveDirectoryUser(ActiveDirectoryUserPDto userPDto)
        {
            return _activeDirectoryClient.DeleteActiveDirectoryUser(userPDto);
        }

        public StatusPDto UpdatePasswordSettings(ActiveDirectoryPasswordPropertiesPDto passwordPDto)
        {
            try
            {
                return _activeDirectoryClient.UpdatePasswordSettings(passwordPDto);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Filtering happens on the agent; this method neither pages nor caps the list it returns.
        /// </summary>
        public ActiveDirectoryUsersListPDto GetObjectsByProperty(ActiveDirectorySearchPDto search)
        {
            try
            {
                return _activeDirectoryClient.GetObjectsByProperty(search);
            }
            finally
            {

            }
        }

        public ActiveDirectoryObjectPDto CreateActiveDirectoryObject(ActiveDirectoryObjectPDto adObject)
        {
            return _activeDirectoryClient.CreateActiveDirectoryObject(adObject);
        }

        public StatusPDto DeleteActiveDirectoryObject(ActiveDirectoryObjectPDto userPDto)
        {
            return _activeDirectoryClient.DeleteActiveDirectoryObject(userPDto);
        }
        /// <summary>
        /// Disabling and enabling are separate single-user calls, unlike ToggleUserState further
        /// down, which sends a set of objects in one request.
        /// </summary>
        public StatusPDto DisableUserAccount(ActiveDirectoryUserPDto adUser)
        {
            return _activeDirectoryClient.DisableUserAccount(adUser);
        }

        public StatusPDto EnableUserAccount(ActiveDirectoryUserPDto adUser)
        {
            return _activeDirectoryClient.EnableUserAccount(adUser);
        }

        /// <summary>
        /// The expiry value inside the DTO is serialized as given, with no time-zone conversion
        /// here.
        /// </summary>
        public StatusPDto SetAccountExpiryDate(ADUpdateAccountExpiryDatePDto input)
        {
            try
            {
                return _activeDirectoryClient.SetAccountExpiryDate(input);
            }
            finally
            {

            }
        }

        public ADUpdateAccountExpiryDatePDto GetAdAccountExpiryDate(AdObjectPDto input)
        {
            try
            {
                return _activeDirectoryClient.GetAdAccountExpiryDate(input);
            }
            finally
            {

            }
        }

        public StatusPDto UpdateUserUpnSuffix(ADUserUpnSuffixPDto input)
        {
            try
            {
                return _activeDirectoryClient.UpdateUserUpnSuffix(input);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Suffixes are added as a set in one request, mirrored by DeleteOrganizationSuffixes
        /// below.
        /// </summary>
        public StatusPDto CreateOrganizationSuffixes(ADOrganizationUpnSuffixesPDto input)
        {
            return _activeDirectoryClient.CreateOrganizationSuffixes(input);
        }

        public StatusPDto DeleteOrganizationSuffixes(ADOrganizationUpnSuffixesPDto input)
        {
            return _activeDirectoryClient.DeleteOrganizationSuffixes(input);
        }

        public OrganizationObjectsPDto GetOrganizationObjects(OrganizationObjectSearchPDto input)
        {
            try
            {
                return _activeDirectoryClient.GetOrganizationObjects(input);
            }
            finally
            {

            }
        }

        /// <summary>
        /// OrganizationStatsInputPDto also serves as the input to GetUpnSuffixes, so the same
        /// request object can feed both calls.
        /// </summary>
        public OrganizationStatsPDto GetOrganizationStats(OrganizationStatsInputPDto input)
        {
            try
            {
                return _activeDirectoryClient.GetOrganizationStats(input);
            }
            finally
            {

            }
        }
        /// <summary>
        /// A sub-OU is created in one call, with the parent and name carried in the DTO and not
        /// checked here.
        /// </summary>
        public StatusPDto CreateAdSubOu(OrganizationSubOuPDto input)
        {
            try
            {
                return _activeDirectoryClient.CreateAdSubOu(input);
            }
            finally
            {

            }
        }

        public OrganizationSuffixesPDto GetUpnSuffixes(OrganizationStatsInputPDto input)
        {
            try
            {
                return _activeDirectoryClient.GetUpnSuffixes(input);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Every object in input goes in one request, so as far as this caller can see, a single
        /// exception or status covers the whole batch.
        /// </summary>
        public StatusPDto DeleteMultipleObjects(AdObjectsPDto input)
        {
            try
            {
                return _activeDirectoryClient.DeleteMultipleObjects(input);
            }
            finally
            {

            }
        }

        public StatusPDto ToggleUserState(AdObjectsPDto input)
        {
            try
            {
                return _activeDirectoryClient.ToggleUserState(input);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Unlike SetUserPassword, this takes an AdUserPasswordPDto and has no try block; neither
        /// version catches exceptions.
        /// </summary>
        public StatusPDto ChangePassword(AdUserPasswordPDto input)
        {
            return _activeDirectoryClient.ChangePassword(input);
        }

        public AdObjectDetailsPDto GetObjectDetails(AdObjectPDto input)
        {
            try
            {
                return _activeDirectoryClient.GetObjectDetails(input);
            }
            finally
            {

            }
        }

        /// <summary>
        /// This is the write counterpart of GetObjectDetails, but it takes the lighter
        /// AdObjectPDto, not AdObjectDetailsPDto.
        /// </summary>
        public StatusPDto SetObjectDetails(AdObjectPDto input)
        {
            return _activeDirectoryClient.SetObjectDetails(input);
        }

        /// <summary>
        /// The membership list travels as one AdObjectsListPDto, the same type that GetGroupMembers
        /// returns.
        /// </summary>
        public StatusPDto UpdateGroupMembers(AdObjectsListPDto input)
        {
            try
            {
                return _activeDirectoryClient.UpdateGroupMembers(input);
            }
            finally
            {

            }
        }

        /// <summary>
        /// GroupMangaedByPDto is used both for writing here and for reading in GetGroupAdmin.
        /// </summary>
        public StatusPDto UpdateGroupAdmin(GroupMangaedByPDto input)
        {
            return _activeDirectoryClient.UpdateGroupAdmin(input);
        }

        public AdObjectsListPDto GetGroupMembers(AdObjectPDto input)
        {
            try
            {
                return _activeDirectoryClient.GetGroupMembers(input);
            }
            finally
            {

            }
        }

        public GroupMangaedByPDto GetGroupAdmin(AdObjectPDto input)
        {
            return _activeDirectoryClient.GetGroupAdmin(input);
        }

        public AdObjectsListPDto GetObjectMemberOf(AdObjectPDto input)
        {
            try
            {
                return _activeDirectoryClient.GetObjectMemberOf(input);
            }
            finally
            {

            }
        }

        /// <summary>
        /// This works from the member's side, where UpdateGroupMembers works from the group's side,
        /// with the same DTO type for both.
        /// </summary>
        public StatusPDto UpdateObjectMemberOf(AdObjectsListPDto input)
        {
            try
            {
                return _activeDirectoryClient.UpdateObjectMemberOf(input);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Moves use the same list DTO as the membership updates, so the target OU has to be
        /// carried inside it.
        /// </summary>
        public StatusPDto MoveObjectToOu(AdObjectsListPDto input)
        {
            try
            {
                return _activeDirectoryClient.MoveObjectToOu(input);
            }
            finally
            {

            }
        }

        /// <summary>
        /// This and IsListObjectModeEnabledOnServer send and return the same DTO type; which remote
        /// check runs depends only on which method is called.
        /// </summary>
        public ADOrganizationListObjectModePDto IsListObjectModeEnabled(ADOrganizationListObjectModePDto input)
        {
            try
            {
                return _activeDirectoryClient.IsListObjectModeEnabled(input);
            }
            finally
            {
            }
        }

        /// <summary>
        /// The toggle's outcome comes back as a StatusPDto, not as the updated mode, so callers who
        /// need the new state must query again.
        /// </summary>
        public StatusPDto ToggleListObjectMode(ADOrganizationListObjectModePDto input)
        {
            try
            {
                return _activeDirectoryClient.ToggleListObjectMode(input);
            }
            finally
            {

            }
        }

        public ADOrganizationListObjectModePDto IsListObjectModeEnabledOnServer(ADOrganizationListObjectModePDto input)
        {
            try
            {
                return _activeDirectoryClient.IsListObjectModeEnabledOnServer(input);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Dispose does nothing if ConnectTo never ran, and neither path sets the field to null.
        /// </summary>
        public void Dispose()
        {
            if (_activeDirectoryClient != null)
            {
                // A faulted client is aborted because Close on a faulted WCF channel throws; Abort
                // tears it down without that exception.
                if (_activeDirectoryClient.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    _activeDirectoryClient.Abort();
                }
                else if (_activeDirectoryClient.State != System.ServiceModel.CommunicationState.Closed)
                {
                    // Close can still throw, for example on a timeout or when the channel faults
                    // during shutdown, and that exception leaves Dispose.
                    _activeDirectoryClient.Close();
                }
            }
        }
    }
}
