/*
 * Runs a message centre with three kinds of rows: a Message row holds the owner's text and flags,
 * a MessageUser row per receiving contact holds that contact's read, active and deleted state, and
 * MessageReply rows attach to a message by MessageId. Sending takes two steps: AddNewMessage
 * creates the message and returns its id, then MessageSent is called once per contact with that
 * id. Reads use the Message row for the owner's view. For a contact they start from that contact's
 * MessageUser rows, join back to messages and lay the contact's own flags over them in ToDto.
 * Writes run inside a UnitOfWorkScope that is completed only on the success path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.MessageCenter;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Resources.Messenger;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The message centre: a Message row per message, a MessageUser row per contact it is sent
    /// to, and MessageReply rows. Owner and contacts take part in a message; others see none of it.
    /// </summary>
    public class MessageCenterTransaction : TransactionBase, IMessageCenterTransaction
    {
        public MessageCenterTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public MessageDto AddNewMessage(MessageDto messageDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A new message starts active, is marked as last modified by its owner and is
                // stamped in UTC, and its read and delete flags keep their defaults.
                var message = new Message
                {
                    OwnerId = messageDto.OwnerId,
                    OwnerName = messageDto.OwnerName,
                    OwnerEmail = messageDto.OwnerEmail,
                    MessageSubject = messageDto.MessageSubject,
                    MessageDescription = messageDto.MessageDescription,
                    IsActive = true,
                    ModifiedBy = messageDto.OwnerId,
                    DateCreated = DateTime.UtcNow
                };
                new UnitOfWork().Repository<Message>().Add(message);
                scope.Complete();
                // No sent row exists yet, so the DTO has an empty ContactId list, and its
                // MessageId is the value the later MessageSent calls need.
                return ToDto(message, null);
            }
        }

        public MessagesSent MessageSent(MessagesSent messageSent)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A missing ContactId is stored as 0, and every other field, dates included, is
                // taken from the caller as given.
                var sent = new MessageUser
                {
                    MessageId = messageSent.MessageId,
                    ContactId = messageSent.ContactId ?? 0,
                    Flag = messageSent.Flag,
                    IsActive = messageSent.IsActive,
                    IsActiveDate = messageSent.IsActiveDate,
                    IsRead = messageSent.IsRead,
                    IsDeletedByOwner = messageSent.IsDeletedByOwner,
                    IsDeletedByReceiver = messageSent.IsDeletedByReceiver,
                    DeletedDate = messageSent.DeletedDate,
                    CreatedBy = messageSent.CreatedBy,
                    ModifiedBy = messageSent.ModifiedBy,
                    DateCreated = messageSent.DateCreated,
                    DateModified = messageSent.DateModified
                };
                new UnitOfWork().Repository<MessageUser>().Add(sent);
                scope.Complete();
                // The stored row's id is copied back onto the caller's object, which is returned
                // instead of a new one.
                messageSent.Id = sent.Id;
                return messageSent;
            }
        }

        /// <summary>The message's sent rows when the user is its owner or one of its contacts; null otherwise.</summary>
        public List<MessagesSent> ValidUsers(int userId, int messageId)
        {
            var uow = new UnitOfWork();
            var message = uow.Repository<Message>().Get(messageId);
            if (message == null)
            {
                return null;
            }
            var sent = uow.Repository<MessageUser>().Where(x => x.MessageId == messageId).ToList();
            // The owner test is the same for every row, so the owner gets all of the message's
            // sent rows while a contact gets only its own. With owner 7 and contacts 8 and 9, user
            // 7 gets two rows, user 8 gets one and user 5 gets none.
            var taking = sent.Where(x => message.OwnerId == userId || x.ContactId == userId).Select(x => ToSent(x, message)).ToList();
            // An empty result becomes null, so a message with no sent rows yet is refused even to
            // its owner, just like a message that does not exist.
            return taking.Count == 0 ? null : taking;
        }

        public List<MessagesSent> ValidUser(int userId, int messageId)
        {
            return ValidUsers(userId, messageId);
        }

        /// <summary>What the owner sent and has not deleted, newest first.</summary>
        public MessagesDto GetSentMessages(int userId)
        {
            // Ordered by descending Id, and messages the owner deleted drop out even though the
            // contacts' rows remain.
            var messages = new UnitOfWork().Repository<Message>().Where(x => x.OwnerId == userId && !x.IsDeletedByOwner).OrderByDescending(x => x.Id).ToList();
            return new MessagesDto { Messages = messages.Select(x => ToDto(x, null)).ToList(), Success = true };
        }

        /// <summary>What the user received and has not deleted, newest first; ownerId (the sender) and flag filter when set.</summary>
        public MessagesDto GetReceivedMessages(int userId, int ownerId, string flag)
        {
            var uow = new UnitOfWork();
            // Starts from the user's own sent rows and leaves out those the receiver deleted, so a
            // message the user only owns never appears here.
            var sent = uow.Repository<MessageUser>().Where(x => x.ContactId == userId && !x.IsDeletedByReceiver).ToList();
            if (!string.IsNullOrEmpty(flag))
            {
                // The flag filter runs in memory on the rows already loaded and needs an exact
                // match.
                sent = sent.Where(x => x.Flag == flag).ToList();
            }
            var ids = sent.Select(x => x.MessageId).ToList();
            // An ownerId of 0 means any sender; any other value keeps only messages from that
            // owner.
            var messages = uow.Repository<Message>().Where(x => ids.Contains(x.Id) && (ownerId == 0 || x.OwnerId == ownerId)).OrderByDescending(x => x.Id).ToList();
            // Each message is paired with the first of the user's rows for it, so the read, active
            // and deleted flags shown are the receiver's, not the message's.
            return new MessagesDto { Messages = messages.Select(x => ToDto(x, sent.First(s => s.MessageId == x.Id))).ToList(), Success = true };
        }

        public MessagesDto GetSentMessages(MessageDto creteria) => GetSentMessages(creteria.OwnerId);

        /// <summary>
        /// ModifiedBy is taken as the receiving user and OwnerId as the sender filter, and no flag
        /// filter is applied.
        /// </summary>
        public MessagesDto GetReceivedMessages(MessageDto creteria) => GetReceivedMessages(creteria.ModifiedBy, creteria.OwnerId, null);

        /// <summary>Deletes it for the user: for every contact when it is the owner, else for that contact.</summary>
        public bool DeleteMessage(int messageId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var message = uow.Repository<Message>().Get(messageId);
                if (message == null)
                {
                    return false;
                }
                // For the owner this hides the message from GetSentMessages. The loop below runs
                // either way, so a user who is both owner and contact is marked deleted on both
                // sides.
                if (message.OwnerId == apiUserId)
                {
                    message.IsDeletedByOwner = true;
                    message.DeletedDate = DateTime.UtcNow;
                    uow.Repository<Message>().Update(message);
                }
                // Only rows that name this user as contact change, so other contacts keep the
                // message.
                foreach (var sent in uow.Repository<MessageUser>().Where(x => x.MessageId == messageId && x.ContactId == apiUserId).ToList())
                {
                    sent.IsDeletedByReceiver = true;
                    sent.DeletedDate = DateTime.UtcNow;
                    uow.Repository<MessageUser>().Update(sent);
                }
                scope.Complete();
                // Returns true whenever the message exists, even if the user was neither owner nor
                // contact and nothing changed.
                return true;
            }
        }

        public MessageRepliesDto MessageReplies(int messageId)
        {
            // Replies come back oldest first by Id, and an unknown message gives an empty list
            // rather than null.
            var replies = new UnitOfWork().Repository<MessageReply>().Where(x => x.MessageId == messageId).OrderBy(x => x.Id).ToList();
            return new MessageRepliesDto { MessageId = messageId, Replies = replies.Select(ToDto).ToList(), Success = true };
        }

        public MessageRepliesDto GetMessageReplies(MessageRepliesDto creteria) => MessageReplies(creteria.MessageId);

        /// <summary>
        /// The receiver is passed apart from the DTO, and the one-argument overload takes it from
        /// the DTO's own ReceiverId.
        /// </summary>
        public MessageReplyDto AddMessageReply(MessageReplyDto messageReplyDto, int receiverId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var reply = new MessageReply
                {
                    MessageId = messageReplyDto.MessageId,
                    SenderId = messageReplyDto.SenderId,
                    SenderName = messageReplyDto.SenderName,
                    ReceiverId = receiverId,
                    ReplySubject = messageReplyDto.ReplySubject,
                    ReplyMessage = messageReplyDto.ReplyMessage,
                    ReplyStatus = messageReplyDto.ReplyStatus,
                    DateCreated = DateTime.UtcNow
                };
                new UnitOfWork().Repository<MessageReply>().Add(reply);
                scope.Complete();
                return ToDto(reply);
            }
        }

        public MessageReplyDto AddMessageReply(MessageReplyDto messageReplyDto) => AddMessageReply(messageReplyDto, messageReplyDto.ReceiverId);

        public MessageDto GetMessageDetails(int messageId)
        {
            var message = new UnitOfWork().Repository<Message>().Get(messageId);
            // Shows the message's own flags and an empty ContactId list, whoever asks.
            return message == null ? null : ToDto(message, null);
        }

        /// <summary>
        /// Stores the message's flags, and on the contacts' rows its read, active and deleted
        /// state: the receiver's own row when ModifiedBy names a contact, every row otherwise.
        /// </summary>
        public MessageDto UpdateMessageStatus(MessageDto messageDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // MessageId is used when positive, otherwise Id: a DTO with MessageId 0 and Id 12
                // updates message 12.
                var messageId = messageDto.MessageId > 0 ? messageDto.MessageId : messageDto.Id;
                var message = uow.Repository<Message>().Get(messageId);
                if (message == null)
                {
                    return null;
                }
                // The message's flags and DeletedDate are overwritten outright, so a null
                // DeletedDate from the caller clears the stored one.
                message.IsActive = messageDto.IsActive;
                message.IsActiveDate = messageDto.IsActiveDate;
                message.IsRead = messageDto.IsRead;
                message.IsDeletedByOwner = messageDto.IsDeletedByOwner;
                message.DeletedDate = messageDto.DeletedDate;
                message.ModifiedBy = messageDto.ModifiedBy;
                uow.Repository<Message>().Update(message);
                var sentRows = uow.Repository<MessageUser>().Where(x => x.MessageId == messageId).ToList();
                // If ModifiedBy is one of the contacts, only that contact's rows change.
                // Otherwise, for example when the owner edits, every contact's row gets the same
                // values.
                if (sentRows.Any(x => x.ContactId == messageDto.ModifiedBy))
                {
                    sentRows = sentRows.Where(x => x.ContactId == messageDto.ModifiedBy).ToList();
                }
                foreach (var sent in sentRows)
                {
                    sent.IsRead = messageDto.IsRead;
                    sent.IsActive = messageDto.IsActive;
                    sent.IsDeletedByReceiver = messageDto.IsDeletedByReceiver;
                    // Unlike on the message row, a null DeletedDate here keeps the row's earlier
                    // date.
                    sent.DeletedDate = messageDto.DeletedDate ?? sent.DeletedDate;
                    sent.ModifiedBy = messageDto.ModifiedBy;
                    sent.DateModified = DateTime.UtcNow;
                    uow.Repository<MessageUser>().Update(sent);
                }
                scope.Complete();
                return ToDto(message, null);
            }
        }

        /// <summary>
        /// When a sent row is given, its IsActive, IsRead and IsDeletedByReceiver replace the
        /// message's values and its ContactId becomes a one-item list. Without one, the message's
        /// own values and an empty list are used.
        /// </summary>
        private static MessageDto ToDto(Message x, MessageUser sent)
        {
            return new MessageDto
            {
                Id = x.Id,
                MessageId = x.Id,
                OwnerId = x.OwnerId,
                OwnerName = x.OwnerName,
                OwnerEmail = x.OwnerEmail,
                MessageSubject = x.MessageSubject,
                MessageDescription = x.MessageDescription,
                IsActive = sent?.IsActive ?? x.IsActive,
                IsActiveDate = x.IsActiveDate,
                IsRead = sent?.IsRead ?? x.IsRead,
                IsDeletedByOwner = x.IsDeletedByOwner,
                IsDeletedByReceiver = sent?.IsDeletedByReceiver ?? x.IsDeletedByReceiver,
                DeletedDate = x.DeletedDate,
                ModifiedBy = x.ModifiedBy,
                DateCreated = x.DateCreated,
                ContactId = sent == null ? new List<int>() : new List<int> { sent.ContactId },
                Success = true
            };
        }

        /// <summary>
        /// OwnerId comes from the message, because the sent row holds only the contact.
        /// </summary>
        private static MessagesSent ToSent(MessageUser x, Message message)
        {
            return new MessagesSent
            {
                Id = x.Id, MessageId = x.MessageId, OwnerId = message.OwnerId, ContactId = x.ContactId, Flag = x.Flag, IsActive = x.IsActive,
                IsActiveDate = x.IsActiveDate, IsRead = x.IsRead, IsDeletedByOwner = x.IsDeletedByOwner, IsDeletedByReceiver = x.IsDeletedByReceiver,
                DeletedDate = x.DeletedDate, CreatedBy = x.CreatedBy, ModifiedBy = x.ModifiedBy, DateCreated = x.DateCreated, DateModified = x.DateModified
            };
        }

        /// <summary>
        /// Copies a stored reply field by field and always marks it successful.
        /// </summary>
        private static MessageReplyDto ToDto(MessageReply x)
        {
            return new MessageReplyDto
            {
                Id = x.Id, MessageId = x.MessageId, SenderId = x.SenderId, SenderName = x.SenderName, ReceiverId = x.ReceiverId,
                ReplySubject = x.ReplySubject, ReplyMessage = x.ReplyMessage, ReplyStatus = x.ReplyStatus, DateCreated = x.DateCreated, Success = true
            };
        }
    }
}
