/*
 * Declares the contract for Skype Online organization settings: privacy, meeting and push
 * notification configuration, allowed and blocked federated domains, and federation settings. Each
 * setting group has a read by organization id and an update that returns a StatusDto. A second set
 * overloads the details read with flags, and overloads the domain edits to take an organization id
 * and a list of domain strings.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Office365Skype;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOffice365SkypeOrganizationTransaction
    {
        /// <summary>
        /// An overload below adds flags for privacy, meeting and push notifications, plus optional
        /// flags for federation and the domain lists that default to false.
        /// </summary>
        Office365SkypeOrganizationDetailsDto GetOffice365SkypeOrganizationDetails(int organizationId);

        StatusDto UpdateOrganizationPrivacyConfiguration(SkypeOnlinePrivacyConfigDto privacyConfigDto);
        StatusDto UpdateOrganizationMeetingConfiguration(SkypeOnlineMeetingConfigDto meetingConfigDto);
        StatusDto UpdateOrganizationPushNotificationConfiguration(SkypeOnlinePushNotificationConfigDto notifyConfigDto);

        SkypeOnlinePrivacyConfigDto GetOffice365SkypeOrganizationPrivacyConfiguration(int organizationId);
        SkypeOnlineMeetingConfigDto GetOffice365SkypeOrganizationMeetingConfiguration(int organizationId);
        SkypeOnlinePushNotificationConfigDto GetOffice365SkypeOrganizationPushNotificatioConfiguration(int organizationId);

        /// <summary>
        /// The DTO-based domain edits take a SkypeOnlineFederatedDomainDto. The overloads below
        /// take the organization id and a List&lt;string&gt;, so several domains can be passed in
        /// one call.
        /// </summary>
        StatusDto AddAllowedFederatedDomain(SkypeOnlineFederatedDomainDto federatedDomainDto);
        StatusDto AddBlockedFederatedDomain(SkypeOnlineFederatedDomainDto federatedDomainDto);
        SkypeOnlineFederatedDomainListDto GetAllowedFederatedDomains(int organizationId);
        SkypeOnlineFederatedDomainListDto GetBlockedFederatedDomains(int organizationId);
        StatusDto RemoveAllowedFederatedDomain(SkypeOnlineFederatedDomainDto federatedDomainDto);
        StatusDto RemoveBlockedFederatedDomain(SkypeOnlineFederatedDomainDto federatedDomainDto);
        StatusDto UpdateFederationSettings(SkypeOnlineFederationSettingsDto settings);

        SkypeOnlineFederationSettingsDto GetFederationSettings(int organizationId);

        // As O365OrganizationsController calls them
        Office365SkypeOrganizationDetailsDto GetOffice365SkypeOrganizationDetails(int organizationId, bool privacy, bool meeting, bool pushNotifications, bool federation = false, bool federationUpdated = false, bool allowedDomains = false, bool blockedDomains = false);
        StatusDto UpdateOffice365OrganizationPrivacySettings(SkypeOnlinePrivacyConfigDto input);
        StatusDto UpdateOffice365OrganizationMeetingConfigSettings(SkypeOnlineMeetingConfigDto input);
        StatusDto UpdateOffice365OrganizationPushNotificationSettings(SkypeOnlinePushNotificationConfigDto input);
        /// <summary>
        /// This read takes the organization id as well as the SkypeOnlineUserPolicyDto that the
        /// user transaction's GetSkypeOnlineUserPolicies takes on its own.
        /// </summary>
        SkypeOnlineUserPoliciesListDto GetOffice365SkypeUserPolicies(int organizationId, SkypeOnlineUserPolicyDto userPolicy);
        StatusDto AddAllowedFederatedDomain(int organizationId, List<string> domains);
        StatusDto AddBlockedFederatedDomain(int organizationId, List<string> domains);
        StatusDto RemoveAllowedFederatedDomain(int organizationId, List<string> domains);
        StatusDto RemoveBlockedFederatedDomain(int organizationId, List<string> domains);
        /// <summary>
        /// UpdateFederationSettings and this member take the same SkypeOnlineFederationSettingsDto
        /// input.
        /// </summary>
        StatusDto UpdateFederationSettingsForOffice365Organization(SkypeOnlineFederationSettingsDto input);
    }
}
