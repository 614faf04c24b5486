using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; an operation configured on a control server for a provisioning server
    /// (ServerId 0 for the control server's general operation).
    /// </summary>
    public class ControlServersConfiguredOperations : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ControlServerId { get; set; }
        public int ServerId { get; set; }
        public string Operation { get; set; }
    }
}
