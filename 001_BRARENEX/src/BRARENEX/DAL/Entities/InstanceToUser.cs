using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class InstanceToUser : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int ServerId { get; set; }
        public int ServerRoleId { get; set; }
        public string InstanceName { get; set; }
        public string InstanceIpAddress { get; set; }
        public string Port { get; set; }
    }
}
