using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class MailDomain : BusinessBaseObject
    {
        public int Id { get; set; }
        public string MailDomainName { get; set; }
        public int ServerId { get; set; }
        public int ServerRoleId { get; set; }
        public string MailServerType { get; set; }
        public int DnsServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public int WebsiteId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
