using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ResellerDns : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OwnerId { get; set; }
        public string PNameServer { get; set; }
        public string SNameServer { get; set; }
        public string TNameServer { get; set; }
        public string FNameServer { get; set; }
        public string HostMasterEmail { get; set; }
        public int CreatedBy { get; set; }
    }
}
