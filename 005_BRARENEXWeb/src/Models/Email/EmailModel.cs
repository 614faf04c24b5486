using System;

namespace BRARENEX.Web.Models.Email
{
    /// <summary>A stored mail as the API's panel-email-conf/emails routes answer it.</summary>
    public class EmailModel
    {
        public int EmailId { get; set; }
        public string ToAddress { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string EmailType { get; set; }
        public int UserId { get; set; }
        public bool IsSent { get; set; }
        public DateTime SentDate { get; set; }
    }
}
