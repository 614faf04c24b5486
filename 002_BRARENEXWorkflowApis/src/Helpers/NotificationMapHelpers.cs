/*
 * Converts notification results into the API's DTOs, copying the listed fields and marking each
 * one successful. A single result is returned as its own view model.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.Notification;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;

namespace BRARENEX.Workflow.Apis.Helpers
{
    public static class NotificationMapHelpers
    {
        public static List<NotificationDto> MapToListNotificationVM(NotificationsListResult result)
        {
            // The DTO's UserId is taken from ConditionalApiUserId.
            return result.Notifications.Select(x => new NotificationDto
            {
                NotificationId = x.NotificationId, UserId = x.ConditionalApiUserId, Title = x.Title, Description = x.Description,
                ActionURL = x.ActionURL, IsRead = x.IsRead, CreatedDate = x.CreatedDate, Success = true
            }).ToList();
        }

        public static NotificationVM MapToNotificationVM(NotificationResult result)
        {
            // No copy is made, so the caller gets the same view model object that the result
            // holds.
            return result.Notification;
        }
    }
}
