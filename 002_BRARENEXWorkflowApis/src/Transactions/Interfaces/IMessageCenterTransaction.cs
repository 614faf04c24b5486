/*
 * Declares a message center for sending messages, listing sent and received ones, replying,
 * reading, updating status and deleting. The first set takes MessageDto criteria. The second set
 * takes user, owner and message ids and a flag. It includes ValidUser and ValidUsers, which return
 * lists of MessagesSent for a user and a message.
 */
using BRARENEX.Workflow.Apis.Models.MessageCenter;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IMessageCenterTransaction
    {
        MessageDto AddNewMessage(MessageDto messageDto);

        MessagesDto GetSentMessages(MessageDto creteria);

        MessagesDto GetReceivedMessages(MessageDto creteria);

        bool DeleteMessage(int messageId, int apiUserId);

        MessageRepliesDto GetMessageReplies(MessageRepliesDto creteria);

        MessageReplyDto AddMessageReply(MessageReplyDto messageReplyDto);

        MessageDto GetMessageDetails(int messageId);

        MessageDto UpdateMessageStatus(MessageDto messageDto);

        // As MessageCenterController calls them
        Resources.Messenger.MessagesSent MessageSent(Resources.Messenger.MessagesSent messageSent);
        System.Collections.Generic.List<Resources.Messenger.MessagesSent> ValidUser(int userId, int messageId);
        System.Collections.Generic.List<Resources.Messenger.MessagesSent> ValidUsers(int userId, int messageId);
        MessagesDto GetSentMessages(int userId);
        MessagesDto GetReceivedMessages(int userId, int ownerId, string flag);
        MessageRepliesDto MessageReplies(int messageId);
        /// <summary>
        /// This overload also takes the receiver id, separately from the reply DTO.
        /// </summary>
        MessageReplyDto AddMessageReply(MessageReplyDto messageReplyDto, int receiverId);
    }
}
