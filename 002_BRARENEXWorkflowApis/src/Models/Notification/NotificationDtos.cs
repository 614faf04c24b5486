/*
 * Shapes for user notifications: the notification itself, a paged search by user and read state, a
 * list result with its total, and an update that sets one notification's read flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Notification
{
    /// <summary>A notification shown to a user (UserId); ActionURL is the page it leads to.</summary>
    public class NotificationDto : StatusDto
    {
        public int NotificationId { get; set; }
        public int UserId { get; set; }
        [Required]
        public string Title { get; set; }
        public string Description { get; set; }
        public string ActionURL { get; set; }
        public bool IsRead { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    /// <summary>One line of a notification's detail.</summary>
    public class DetailKeyValuePairDto
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class NotificationSearchDto : PaginationDto
    {
        /// <summary>
        /// IsRead is a plain bool, so a search always carries false or true for it and cannot leave
        /// the read state unset.
        /// </summary>
        public int UserId { get; set; }
        public bool IsRead { get; set; }
    }

    public class NotificationsDto : StatusDto
    {
        /// <summary>
        /// Null until assigned; TotalRecords is set apart from it.
        /// </summary>
        public List<NotificationDto> Notifications { get; set; }
        public int TotalRecords { get; set; }
    }

    public class UpdateNotificationDto : StatusDto
    {
        public int NotificationId { get; set; }
        public int UserId { get; set; }
        public bool IsRead { get; set; }
    }
}
