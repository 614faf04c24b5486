using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Whether shared hosting exists for a provisioning type (SHExistenceRepository).
    /// </summary>
    public class SHExistence : BusinessBaseObject
    {
        public int ID { get; set; }
        public int SHExistence1 { get; set; }
        public string SHProvType { get; set; }
    }
}
