/*
 * Declares notification storage and delivery: listing, adding, reading, marking read and deleting
 * notifications. These come in a DTO-based set and a set returning ServiceModels results. It also
 * covers saving notification messages and notifier details, fetching notifiers for an alert type
 * and frequency, and sending device notifications.
 */
using BRARENEX.Workflow.Apis.Models.Notification;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface INotificationTransaction
    {
        NotificationsDto ListAllNotifications(NotificationSearchDto searchDto);

        NotificationDto AddNotification(NotificationDto input);

        /// <summary>As ServicesBaseTransaction calls it: the notification of the owner, its detail lines kept as its description.</summary>
        NotificationDto AddNotification(int ownerId, string notificationType, string title, string referenceUrl, bool isread, System.Collections.Generic.List<DetailKeyValuePairDto> detail, string reportXml = "");

        NotificationDto GetNotificationDetails(int notificationId);

        UpdateNotificationDto MarkAsReadNotification(UpdateNotificationDto input);

        StatusDto DeleteNotification(int apiUserId, int notificationId);

        // As NotificationsController calls them
        ServiceModels.Results.NotificationsListResult ListAllNotifications(System.Collections.Generic.Dictionary<string, object> searchParams, out int totalCount);
        ServiceModels.Results.NotificationResult GetNotificationById(int notificationId);
        void MarkAsReadNotification(int notificationId, int apiUserId);
        void MarkAllAsRead(int apiUserId);
        /// <summary>
        /// Takes both the acting user and a separate conditional user id. It returns a
        /// ResultMessage instead of a StatusDto.
        /// </summary>
        ServiceModels.Results.ResultMessage DeleteNotification(int notificationId, int apiUserId, int conditionalApiUserId);
        // As ServicesController calls them
        int SaveNotificationMessage(NotificationMessageDto message);
        System.Collections.Generic.List<NotifierDto> GetNotifirersForNAlert(int alertType, FrequencyType frequency);
        void SaveNotificationDetails(System.Collections.Generic.List<NotificationNotifierDetailDto> details);
        StatusDto SendDeviceNotifications();
    }
}
