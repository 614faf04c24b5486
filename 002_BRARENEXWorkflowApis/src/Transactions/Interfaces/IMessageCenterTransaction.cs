using BRARENEX.Workflow.Apis.Models.MessageCenter;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Message contract. Sent and received listings both take a MessageDto as the search criteria.
    /// </summary>
    public interface IMessageCenterTransaction
    {
        MessageDto AddNewMessage(MessageDto messageDto);

        MessagesDto GetSentMessages(MessageDto creteria);

        MessagesDto GetReceivedMessages(MessageDto creteria);

        StatusDto DeleteMessage(int messageId, int apiUserId);

        MessageRepliesDto GetMessageReplies(MessageRepliesDto creteria);

        MessageReplyDto AddMessageReply(MessageReplyDto messageReplyDto);

        MessageDto GetMessageDetails(int messageId);

        /// <summary>
        /// Returns the updated message so the caller sees the resulting status.
        /// </summary>
        MessageDto UpdateMessageStatus(MessageDto messageDto);
    }
}
