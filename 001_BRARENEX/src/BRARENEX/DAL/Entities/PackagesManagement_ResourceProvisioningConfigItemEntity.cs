using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>The provisioning configuration item of a catalogue resource (CResourceTransaction.GetprovisioningItemConfiguration).</summary>
    public class PackagesManagement_ResourceProvisioningConfigItemEntity : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ResourceId { get; set; }
        public string ConfigItems { get; set; }
    }
}
