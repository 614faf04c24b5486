using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class Email : BusinessBaseObject
    {
        public int Id { get; set; }
        public string ToAddress { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string EmailType { get; set; }
        public int UserId { get; set; }
        public bool IsSent { get; set; }
        public DateTime SentDate { get; set; }
    }
}
