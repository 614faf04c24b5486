using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    /// <summary>A host message (a Message row of the host): its text and who it is sent to.</summary>
    public class HostMessageDto : StatusDto
    {
        public int Id { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        /// <summary>Comma-separated addresses.</summary>
        public string EmailAddresses { get; set; }
    }

    /// <summary>A message the panel notifies its notifiers of.</summary>
    public class NotificationMessageDto
    {
        public int Id { get; set; }
        public string EventMessage { get; set; }
    }

    /// <summary>One notifier's copy of a notification message.</summary>
    public class NotificationNotifierDetailDto
    {
        public int NotifierId { get; set; }
        public int NotificationMessageId { get; set; }
        public bool IsShowMessage { get; set; }
        public bool IsDelivered { get; set; }
    }

    /// <summary>A user notified of an alert type.</summary>
    public class NotifierDto
    {
        public int NotifierId { get; set; }
        public string EmailAddress { get; set; }
    }

    public enum HcNotificationAlertType
    {
        ConfigurationAlert = 1,
        UsageAlert = 2,
        BillingAlert = 3
    }

    public enum FrequencyType
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3
    }

    /// <summary>A user the archive jobs disable or delete, with the organization it is in (Id 0: none).</summary>
    public class ArchiveUserDto
    {
        public int ArchiveUserId { get; set; }
        public string UserName { get; set; }
        public ArchiveOrganizationDto OrganizationalUnit { get; set; } = new ArchiveOrganizationDto();
    }

    public class ArchiveOrganizationDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
