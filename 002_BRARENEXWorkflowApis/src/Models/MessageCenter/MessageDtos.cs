/*
 * Shapes for the message centre: a message with its owner, recipients and per-side deletion flags,
 * the replies to it, and wrappers that return lists of either.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.MessageCenter
{
    /// <summary>
    /// A message of the message centre, sent by its owner to each of ContactId. MessageStatus 2
    /// deletes it for the owner, 3 for the receiver.
    /// </summary>
    public class MessageDto : StatusDto
    {
        public int Id { get; set; }
        public int MessageId { get; set; }
        public int OwnerId { get; set; }
        public string OwnerEmail { get; set; }
        public string OwnerName { get; set; }
        public int IsFirstTimeSender { get; set; }
        /// <summary>
        /// Only the subject is validated; MessageDescription may be null or empty.
        /// </summary>
        [Required]
        public string MessageSubject { get; set; }
        public string MessageDescription { get; set; }
        /// <summary>
        /// Starts as an empty list, so a message built in code without recipients has zero
        /// ContactId entries rather than null.
        /// </summary>
        public List<int> ContactId { get; set; } = new List<int>();
        public int MessageStatus { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// IsActiveDate and DeletedDate are nullable, so an unset date stays null. The non-nullable
        /// DateCreated holds DateTime.MinValue when unset.
        /// </summary>
        public DateTime? IsActiveDate { get; set; }
        public bool IsRead { get; set; }
        public bool IsDeletedByOwner { get; set; }
        public bool IsDeletedByReceiver { get; set; }
        public DateTime? DeletedDate { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime DateCreated { get; set; }
    }

    public class MessagesDto : StatusDto
    {
        public List<MessageDto> Messages { get; set; }
    }

    public class MessageReplyDto : StatusDto
    {
        public int Id { get; set; }
        public int MessageId { get; set; }
        public int SenderId { get; set; }
        public string SenderName { get; set; }
        public int ReceiverId { get; set; }
        /// <summary>
        /// ReplySubject is the only validated field of a reply; SenderId and ReceiverId default to
        /// 0.
        /// </summary>
        [Required]
        public string ReplySubject { get; set; }
        public string ReplyMessage { get; set; }
        public int ReplyStatus { get; set; }
        public DateTime DateCreated { get; set; }
    }

    public class MessageRepliesDto : StatusDto
    {
        public int MessageId { get; set; }
        public List<MessageReplyDto> Replies { get; set; }
    }
}
