using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class VmResourceStats : BusinessBaseObject
    {
        public int Id { get; set; }
        /// <summary>What a virtual machine used, as its host metered it when read.</summary>
        public int VirtualMachineId { get; set; }
        public double RunningMinutes { get; set; }
        public double AverageRam { get; set; }
        public int TotalDisk { get; set; }
        public System.DateTime Date { get; set; }
    }
}
