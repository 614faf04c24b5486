/*
 * Defines the serializable shapes for message tracking results and for ActiveSync mailbox
 * policies. The policy types and their list wrapper inherit StatusDto; the tracking types do not.
 * None of these types contain logic.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class TrackingEventsDto
    {
        /// <summary>
        /// This is a public field rather than a property, and it stays null until a caller assigns
        /// a list.
        /// </summary>
        public List<TrackingEventDto> TrackingEvents;
    }

    public class TrackingEventDto
    {
        public string Recipient { get; set; }
        public string Status { get; set; }
        public string Server { get; set; }
        public string SubmittedDateTime { get; set; }
        public string Data { get; set; }
    }

    public class ActiveSyncPolicyDto : StatusDto
    {
        /// <summary>
        /// DataAnnotations validation rejects a null, empty or whitespace-only name.
        /// </summary>
        [Required]
        public string Name { get; set; }
        public bool IsAssigned { get; set; }
        /// <summary>
        /// This and the other interval, length and history settings are held as strings, so their
        /// format and range are not checked here.
        /// </summary>
        public string DevicePolicyRefreshInterval { get; set; }
        public bool AllowNonProvisionableDevices { get; set; }
        public bool DevicePasswordEnabled { get; set; }
        public bool AlphanumericDevicePasswordRequired { get; set; }
        public string MaxInactivityTimeDeviceLock { get; set; }
        public string MinDevicePasswordLength { get; set; }
        public bool PasswordRecoveryEnabled { get; set; }
        public bool RequireDeviceEncryption { get; set; }
        public bool AttachmentsEnabled { get; set; }
        public bool AllowSimpleDevicePassword { get; set; }
        public string DevicePasswordExpiration { get; set; }
        public string DevicePasswordHistory { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>
        /// Marked IgnoreDataMember so that serializers honouring data-contract attributes leave the
        /// server role out of the payload.
        /// </summary>
        [IgnoreDataMember]
        public int ServerRoleId { get; set; }
    }

    public class ActiveSyncPoliciesDto : StatusDto
    {
        public IList<ActiveSyncPolicyDto> ActiveSyncPolicies { get; set; }
    }
}
