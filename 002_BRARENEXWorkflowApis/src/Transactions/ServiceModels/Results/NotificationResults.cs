using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;

namespace BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results
{
    public class NotificationsListResult
    {
        public List<NotificationVM> Notifications { get; set; }
    }

    /// <summary>Notification is null when there is no such notification.</summary>
    public class NotificationResult
    {
        public NotificationVM Notification { get; set; }
    }
}
