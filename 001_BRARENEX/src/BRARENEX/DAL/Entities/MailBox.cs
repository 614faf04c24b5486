using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class MailBox : BusinessBaseObject
    {
        public int Id { get; set; }
        public int MailDomainId { get; set; }
        public string MailBoxName { get; set; }
        public string Password { get; set; }
        public int QuotaMB { get; set; }
        public bool IsAdmin { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
