/*
 * Plain property bag for one message reply, built on TemplateModel; it holds no logic, so callers
 * fill and read each field directly.
 */
using BRARENEX.Web.Models.Shared;
using System;
using System.Web;

namespace BRARENEX.Web.Models.MessageCenter
{
    public class MessageReplyModel:TemplateModel
    {
        private BRARENEX.Web.Common.Localizer.CaptionDelegate T { get; set; }
        public int MessageId { get; set; }
        public int ReplyId { get; set; }
        public int FromUserId { get; set; }
        public string FromUserName { get; set; }
        public int ToUserId { get; set; }
        public string ReplySubject { get; set; }
        public string ReplyDetails { get; set; }
        /// <summary>
        /// Not nullable, so if left unset it reads DateTime.MinValue.
        /// </summary>
        public DateTime ReplySentDate { get; set; }
        public int ParentId { get; set; }

    }
}
