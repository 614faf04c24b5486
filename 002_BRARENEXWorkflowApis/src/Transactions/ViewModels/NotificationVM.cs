/*
 * Holds a notification copied field by field from a NotificationDto. Id adds a read-only alias of
 * NotificationId, so the two can never differ.
 */
using System;
using BRARENEX.Workflow.Apis.Models.Notification;

namespace BRARENEX.Workflow.Apis.Transactions.ViewModels
{
    /// <summary>A notification as the transaction handles it; ConditionalApiUserId is the user it is for.</summary>
    public class NotificationVM
    {
        public NotificationVM()
        {
        }

        public NotificationVM(NotificationDto input)
        {
            NotificationId = input.NotificationId;
            // The DTO's UserId is stored under ConditionalApiUserId. This is the only value whose
            // name changes on the way in.
            ConditionalApiUserId = input.UserId;
            Title = input.Title;
            Description = input.Description;
            ActionURL = input.ActionURL;
            IsRead = input.IsRead;
            CreatedDate = input.CreatedDate;
        }

        /// <summary>
        /// Id is computed on each read and has no setter. For example, setting NotificationId to 42
        /// makes Id read 42.
        /// </summary>
        public int Id => NotificationId;
        public int NotificationId { get; set; }
        public int ConditionalApiUserId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ActionURL { get; set; }
        public bool IsRead { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
