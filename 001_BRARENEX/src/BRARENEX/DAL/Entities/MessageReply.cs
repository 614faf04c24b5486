using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class MessageReply : BusinessBaseObject
    {
        public int Id { get; set; }
        public int MessageId { get; set; }
        public int SenderId { get; set; }
        public string SenderName { get; set; }
        public int ReceiverId { get; set; }
        public string ReplySubject { get; set; }
        public string ReplyMessage { get; set; }
        public int ReplyStatus { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
