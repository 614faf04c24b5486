using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class Website : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string DomainName { get; set; }
        public int OwnerId { get; set; }
        public int ServerId { get; set; }
        public int ServerRoleId { get; set; }
        public string IpAddress { get; set; }
        public string Path { get; set; }
        public string SystemUserName { get; set; }
        public string SysUserPassword { get; set; }
        public string State { get; set; }
        public int StatusId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
