// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Skype, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Skype
{
    [DataContract]
    public class ArchivingPolicyListPDto
    {
    }

    [DataContract]
    public class ArchivingPolicyPDto
    {
    }

    [DataContract]
    public class ConferencingPolicyListPDto
    {
    }

    [DataContract]
    public class ConferencingPolicyPDto
    {
    }

    [DataContract]
    public class DialPlanPolicyListPDto
    {
    }

    [DataContract]
    public class DialPlanPolicyPDto
    {
    }

    [DataContract]
    public class ExternalAccessPolicyListPDto
    {
    }

    [DataContract]
    public class ExternalAccessPolicyPDto
    {
    }

    [DataContract]
    public class LocationPolicyListPDto
    {
    }

    [DataContract]
    public class LocationPolicyPDto
    {
    }

    [DataContract]
    public class MeetingConfigurationListPDto
    {
    }

    [DataContract]
    public class MeetingConfigurationPDto
    {
    }

    [DataContract]
    public class MobilityPolicyListPDto
    {
    }

    [DataContract]
    public class MobilityPolicyPDto
    {
    }

    [DataContract]
    public class NormalizationRulesListPDto
    {
    }

    [DataContract]
    public class NormalizationRulesPDto
    {
    }

    [DataContract]
    public class PersistentChatPolicyListPDto
    {
    }

    [DataContract]
    public class PersistentChatPolicyPDto
    {
    }

    [DataContract]
    public class PinPolicyListPDto
    {
    }

    [DataContract]
    public class PinPolicyPDto
    {
    }

    [DataContract]
    public class PstnUsageListPDto
    {
    }

    [DataContract]
    public class SkypeAdvancedUsersListPDto
    {
    }

    [DataContract]
    public class SkypeApplicationServiceListPDto
    {
    }

    [DataContract]
    public class SkypeBulkUsersListPDto
    {
    }

    [DataContract]
    public class SkypeCreateWorkflowPDto
    {
    }

    [DataContract]
    public class SkypeFederatedDomainListPDto
    {
    }

    [DataContract]
    public class SkypeFederatedDomainPDto
    {
    }

    [DataContract]
    public class SkypeRegistrarPoolListPDto
    {
    }

    [DataContract]
    public class SkypeRegistrarPoolSitePDto
    {
    }

    [DataContract]
    public class SkypeResponseGroupPDto
    {
    }

    [DataContract]
    public class SkypeResponseQueuePDto
    {
    }

    [DataContract]
    public class SkypeServerSettingsPDto
    {
    }

    [DataContract]
    public class SkypeSipDomainPDto
    {
    }

    [DataContract]
    public class SkypeTimeZoneListPDto
    {
    }

    [DataContract]
    public class SkypeUserAdvancedSettingsPDto
    {
    }

    [DataContract]
    public class SkypeUserDelegatePDto
    {
    }

    [DataContract]
    public class SkypeUserForwardingSettingsPDto
    {
    }

    [DataContract]
    public class SkypeUserPDto
    {
    }

    [DataContract]
    public class SkypeUserPinSettingPDto
    {
    }

    [DataContract]
    public class SkypeUserPoliciesListPDto
    {
    }

    [DataContract]
    public class SkypeUserPolicySettingsPDto
    {
    }

    [DataContract]
    public class SkypeUserStatusPDto
    {
    }

    [DataContract]
    public class SkypeUserTeamPDto
    {
    }

    [DataContract]
    public class SkypeUserTelephonySettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowDeletePDto
    {
    }

    [DataContract]
    public class SkypeWorkflowDetailsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowGeneralSettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowIvrSettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowManagersSettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowMusicOnHoldSettingsPDto
    {
    }

    [DataContract]
    public class SkypeWorkflowStatusPDto
    {
    }

    [DataContract]
    public class SkypeXmppFederatedDomainListPDto
    {
    }

    [DataContract]
    public class SkypeXmppFederatedDomainPDto
    {
    }

    [DataContract]
    public class VoicePolicyListPDto
    {
    }

    [DataContract]
    public class VoicePolicyPDto
    {
    }

    [DataContract]
    public class WelcomeMessageSettingsPDto
    {
    }

}
