using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class VmUsageData : BusinessBaseObject
    {
        public int Id { get; set; }
        public int VirtualMachineId { get; set; }
        public int UserId { get; set; }
        public decimal Cost { get; set; }
        public System.DateTime StartTime { get; set; }
        public System.DateTime EndTime { get; set; }
        public int NumberOfRows { get; set; }
        public System.DateTime ChargingDateTime { get; set; }
        public bool IsCharged { get; set; }
        public string Flag { get; set; }
    }
}
